/*
 * Builds and spins the obstacle ring for one road segment. InitSpawner stores the ObstacleInfo and
 * the road kind. StartSpawner then, for normal roads only, places one prefab per obstacle under
 * this transform at its configured Z angle and starts a looping DOTween sequence that turns the
 * whole ring around Z. HideObstacle stops that sequence before deactivating the object.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 动态障碍管理
/// </summary>
public class ObstacleSpawner : MonoBehaviour
{
    private ObstacleInfo _info;
    private RotateDir dir;
    private float speed;
    private RotateShape rotateShape;
    private bool _isNormalRoad;         //是否时普通路段

    private Sequence sequence;

    // Use this for initialization
    void OnEnable()
    {
        transform.Find("zayp").gameObject.layer = 12;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only stores data; StartSpawner must be called afterwards to create anything.
    /// </summary>
    public void InitSpawner(ObstacleInfo info,bool isNormalRoad = true)
    {
        _info = info;
        _isNormalRoad = isNormalRoad;
    }

    //Tween实现旋转动画
    public void StartSpawner()
    {
        // Roads that are not normal get neither obstacles nor rotation.
        if(!_isNormalRoad)return;
        //初始化障碍物
        for (int i = 0; i < _info.obstacleNum; i++)
        {
            // obstacleTypeIds and obstacleTypeAngles are read with the same index, so both need at
            // least obstacleNum entries.
            int type = _info.obstacleTypeIds[i];
            // The type id is mapped to a name, and the name is mapped to a prefab object from the
            // list config.
            string obName = Launch.Instance._obstacleTypeConfig.GetObstacleTypeInfo(type).obName;
            GameObject go = Launch.Instance._obstacleTypeListConfig.GetElementPrefab(obName);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = new Vector3(0, 0, _info.obstacleTypeAngles[i]);
        }
        //开始转动
        LaunchRotateCircle();       
    }


    /// <summary>
    /// 根据旋转形态获取转动类型
    /// </summary>
    /// <param name="shape"></param>
    /// <returns></returns>
    Ease GetEaseByShape(RotateShape shape)
    {
        // Linear is also the result for any shape not listed below.
        Ease ease = Ease.Linear;
        switch (shape)
        {
            case RotateShape.LinearTween:
                ease = Ease.Linear;
                break;
            case RotateShape.InOutBounce:
                ease = Ease.InOutBounce;
                break;
            case RotateShape.OutBounce:
                ease = Ease.OutBounce;
                break;
            case RotateShape.InBounce:
                ease = Ease.InBounce;
                break;
            case RotateShape.InOutElastic:
                ease = Ease.InOutElastic;
                break;
            case RotateShape.OutElastic:
                ease = Ease.OutElastic;
                break;
            case RotateShape.InElastic:
                ease = Ease.InElastic;
                break;
            case RotateShape.InOutBack:
                ease = Ease.InOutBack;
                break;
            case RotateShape.OutBack:
                ease = Ease.OutBack;
                break;
            case RotateShape.InBack:
                ease = Ease.InBack;
                break;
            case RotateShape.InOutCirc:
                ease = Ease.InOutCirc;
                break;
            case RotateShape.OutCirc:
                ease = Ease.OutCirc;
                break;
            case RotateShape.InCirc:
                ease = Ease.InCirc;
                break;
            default:
                break;
        }
        return ease;
    }

    /// <summary>
    /// 转换旋转Vector
    /// </summary>
    /// <returns></returns>
    Vector3 GetRotateVector(RotateDir dir)
    {
        // left turns toward negative Z; every other direction turns toward positive Z.
        if (dir == RotateDir.left)
        {
            return new Vector3(0, 0, -1);
        }
        else
        {
            return new Vector3(0, 0, 1);
        }
    }

    /// <summary>
    /// 根据时间速度和方向，动态障碍物开始转动
    /// </summary>
    void LaunchRotateCircle()
    {
        // The earlier sequence is completed and killed first, so two rotations never stack on this
        // transform.
        if (sequence != null)
        {
            sequence.Kill(true);
        }

        sequence = DOTween.Sequence();

        // One full 360-degree turn takes 360 / speed seconds, so a speed of 90 gives a 4-second
        // turn; FastBeyond360 lets the rotation go past 360 degrees.
        sequence.Append(transform.DOBlendableLocalRotateBy(GetRotateVector(_info.rotateDir) * 360, 360 / _info.speed, RotateMode.FastBeyond360).SetEase(GetEaseByShape(_info.rotateShape)));
        // A loop count of -1 repeats forever, and loopType decides how each new loop starts.
        sequence.SetLoops(-1, _info.loopType);
    }

    //停止转动
    void KillAllTween()
    {
        // Kill(true) completes the sequence before killing it.
        sequence.Kill(true);
    }

    public void HideObstacle()
    {
        KillAllTween();
        transform.gameObject.SetActive(false);
    }
}
