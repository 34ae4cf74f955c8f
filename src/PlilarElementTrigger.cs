/*
 * Controls one breakable brick on a pillar. The first time a collider on the Shell layer enters
 * it, it awards score and possibly a coin, plays a tone, particles and vibration, reports to its
 * PillarElementSpawner and hides itself. ChangeMaterialForAward swaps the brick to the bonus
 * material on bonus stages.
 */
using UnityEngine;

/// <summary>
/// 砖块控制
/// </summary>
public class PlilarElementTrigger : MonoBehaviour
{
    [HideInInspector]
    public bool isTrigger;

    [HideInInspector]
    public PillarElementSpawner spawner;

    public bool isCoin;                 //金币
    public GameObject coinPrefab;

    [Header("破碎粒子")]
    public GameObject particleGo;

    private Material materialSelf;

    [HideInInspector]
    public RoadType _type;

    void Start()
    {
        
    }

    void OnEnable()
    {

    }

    public void InitCoinPrefab(bool state = false)
    {
        isCoin = state;
        coinPrefab.SetActive(state);
    }

    void Update()
    {
        // Pressing O reapplies the bonus material for the stored road type.
        if (Input.GetKeyDown(KeyCode.O))
        {
            ChangeMaterialForAward(_type);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // isTrigger makes each brick count only once, even if several shells touch it.
        if (isTrigger)
        {
            return;
        }

        if (other.gameObject.layer == Layer.Shell)
        {
            if (isCoin)
            {
                SceneControl.Instance.AddCoin(1);//+金币
                PlayWindow.Instance.CreateAwardJewelEffect();
            }
            SceneControl.Instance.AddScore(SceneControl.Instance.CurLevel);  //每通过一个柱子+分数
            // The tone is chosen from the combo count before it is incremented, so the first hit
            // of a combo uses tone 0.
            SoundSys.Instance.PlaySoundTone(RPlayer.Instance.comboNum, 1, 1);
            RPlayer.Instance.comboNum += 1;
            //播放破碎粒子
            CreateParticle();
            isTrigger = true;
            AndroidUtil.Instance.OnVibrate(30);
            spawner.RotaryMovement();
            gameObject.SetActive(false);
        }
    }

    private void CreateParticle()
    {
        var go = GameObject.Instantiate(particleGo);
        var particle = go.transform.GetChild(0).GetComponent<ParticleSystem>();
        // The debris particles take the brick's own material so that they look like it.
        particle.GetComponent<Renderer>().material = transform.GetChild(0).GetComponent<MeshRenderer>().material;//添加先关材质
        go.transform.SetParent(null);
        go.transform.position = transform.position + new Vector3(0, 2, 0);
        go.SetActive(true);
    }

    /// <summary>
    /// 改变砖块材质
    /// </summary>
    public void ChangeMaterialForAward(RoadType type)
    {
        if (type == RoadType.BonusStage)
        {
            transform.GetChild(0).GetComponent<MeshRenderer>().material = RoadMgr.Instance._passAwardMT;
        }
    }
}
