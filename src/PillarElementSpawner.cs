/*
 * Builds and runs one pillar of 36 breakable bricks. InitSpawner stores the PillarElementInfo and
 * primes the player's shell count. StartSpawner clears old bricks and spawns new ones over several
 * frames, arming the player's fire when done. Each brick hit calls RotaryMovement, which counts
 * down the remaining bricks, turns the pillar 10 degrees, and when none remain either ends the
 * level or sends the player on. A rotating pillar also ends the level once the player has no
 * shells left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 砖块管理类
/// </summary>
public class PillarElementSpawner : MonoBehaviour
{
    private int curCount;
    private List<PlilarElementTrigger> listTrigger;
    public GameObject[] element;
    private GameObject particleGo;

    [HideInInspector]
    public RoadItemInfo _roadItemInfo;

    public bool isLastNode;            //最后一节圆柱
    /// <summary>
    /// 36 bricks at 10 degrees each cover a full 360-degree ring.
    /// </summary>
    private int elementCount = 36;
    private float rotateAngle = 10f;

    private int coinNum;
    private bool isRotate;

    RoadType _type;

    private PillarElementInfo _info;

    void Start()
    {
        particleGo = RoadMgr.Instance.particleGo;
    }

    void Update()
    {
        // Rotating pillars spin at 120 degrees per second; isRotate is cleared after PassLevel so
        // that this path ends the level only once.
        if (isRotate)
        {
            transform.Rotate(0, 0, 120 * Time.deltaTime);

            if (RPlayer.Instance.ShellNum <= 0)
            {
                PassLevel();
                isRotate = false;
            }
        }
    }

    //初始化数据
    public void StartSpawner()
    {
        // 砖块初始化
        if (listTrigger != null)
        {
            listTrigger.Clear();
        }
        else
        {
            listTrigger = new List<PlilarElementTrigger>();
        }

        //删除之前的
        var gos = transform.GetComponentsInChildren<PlilarElementTrigger>(true);
        // GetComponentsInChildren was called with true, so bricks already broken and hidden are
        // removed as well.
        for (int i = 0; i < gos.Length; i++)
        {
            Destroy(gos[i].gameObject);
        }

        // Reset so that RotaryMovement counts the new ring down from 36.
        curCount = elementCount;

        this.Spawner(_info.spType);
    }

    void Spawner(SpawnerType type)
    {
        switch (type)
        {
            case SpawnerType.type1:
                StartCoroutine(SpawnerType1());
                break;

            case SpawnerType.type2:
                StartCoroutine(SpawnerType2());
                break;
        }
    }

    IEnumerator SpawnerType1()
    {
        HashSet<int> randomDatas = HashSetRandom();
        for (int i = 0; i < elementCount; i++)
        {
            // Bricks appear one every 0.01 seconds, so the ring takes at least 0.36 seconds to
            // fill.
            yield return new WaitForSeconds(0.01f);
            var go = Instantiate(element[i]);
            go.SetActive(true);
            var peTrigger = go.GetComponent<PlilarElementTrigger>(); //添加金币状态
            peTrigger.spawner = this;
            peTrigger.ChangeMaterialForAward(_roadItemInfo.roadType);
            peTrigger._type = _roadItemInfo.roadType;
            if (randomDatas.Contains(i))
            {
                peTrigger.InitCoinPrefab(true);
            }
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // Bricks are laid at -10 degrees per index, the opposite winding to SpawnerType2.
            go.transform.localEulerAngles = new Vector3(0, 0, -10 * i);
        }
        // Fire is enabled only after the last brick is placed.
        RPlayer.Instance.SetFireState(true);
    }

    IEnumerator SpawnerType2()
    {
        HashSet<int> randomDatas = HashSetRandom();
        for (int i = 0; i < elementCount; i++)
        {
            yield return new WaitForSeconds(0.03f);
            var go = Instantiate(element[i]);
            go.SetActive(true);
            var peTrigger = go.GetComponent<PlilarElementTrigger>(); //添加金币状态
            peTrigger.spawner = this;
            peTrigger.ChangeMaterialForAward(_roadItemInfo.roadType);
            peTrigger._type = _roadItemInfo.roadType;
            if (randomDatas.Contains(i))
            {
                peTrigger.InitCoinPrefab(true);
            }
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            // Starting at zero scale hides the brick until startTweenPE grows it.
            go.transform.localScale = Vector3.zero;
            go.transform.localEulerAngles = new Vector3(0, 0, 10 * i);
            StartCoroutine(startTweenPE(go));
        }
        RPlayer.Instance.SetFireState(true);
    }

    //随机生成传入coin不做验证
    HashSet<int> HashSetRandom()
    {
        // The coin count comes from _info.coinNum. More than 36 gives no coins, exactly 36 marks
        // every brick, 24 makes two runs of 12, and any other count picks distinct random indices.
        HashSet<int> arr = new HashSet<int>();
        int coin = _info.coinNum;
        if (elementCount < coin)
        {
            return arr;
        }
        if (coin == elementCount)
        {
            for (int i = 0; i < elementCount; i++)
            {
                arr.Add(i);
            }
            return arr;
        }
        if (coin == 24)
        {
            // Range(3, 6) yields 3, 4 or 5. With 5 the runs are indices 5–16 and 22–33; with 3
            // they are 3–14 and 18–29.
            int randomAngle = UnityEngine.Random.Range(3, 6);
            for (int i = randomAngle; i < randomAngle + 12; i++)
            {
                arr.Add(i);
            }
            for (int i = randomAngle * 2 + 12; i < randomAngle * 2 + 24; i++)
            {
                arr.Add(i);
            }
            return arr;
        }
        // Loops until enough distinct indices are drawn; coin is below 36 here, so enough free
        // indices always exist.
        while (arr.Count < coin)
        {
            int random = UnityEngine.Random.Range(0, elementCount);
            if (!arr.Contains(random))
            {
                arr.Add(random);
            }
        }
        return arr;
    }

    IEnumerator startTweenPE(GameObject go)
    {
        float movePeriod = 0.2f;
        float moveTimer = 0f;
        // Grows only the Y scale from 0 to 1 over 0.2 seconds; clamping the timer makes the last
        // frame land exactly on 1.
        while (moveTimer < movePeriod)
        {
            moveTimer += Time.deltaTime;
            moveTimer = Mathf.Min(moveTimer, movePeriod);
            go.transform.localScale = new Vector3(1, Mathf.Lerp(0, 1, moveTimer / movePeriod), 1);
            yield return null;
        }
    }

    /// <summary>
    /// 转动
    /// </summary>
    public void RotaryMovement()
    {
        // Each broken brick lowers the count once. The finishing check runs before the bonus-stage
        // return, so bonus pillars still finish.
        curCount--;
        if (curCount <= 0)
        {
            RoadMgr.Instance.SetShellLayer(true);   //设置炮弹与z层碰撞
            if (isLastNode)
            {
                //本关结束
                PassLevel();
            }
            else
            {
                RoadMgr.Instance.StartPlayerMove();
            }
        }
        // A bonus-stage pillar never turns per hit, even though the countdown above still runs.
        if (_roadItemInfo.roadType == RoadType.BonusStage) //奖励赛道过关才转
        {
            return;
        }
        var eulerAngles = transform.eulerAngles;
        // Each hit turns the pillar by ±10 degrees, so 36 hits add up to one full turn.
        eulerAngles.z += rotateAngle;
        transform.eulerAngles = eulerAngles;
    }

    /// <summary>
    /// _roadItemInfo must be assigned beforehand, because its road type is read here.
    /// </summary>
    public void InitSpawner(PillarElementInfo info, bool isLast)
    {
        _info = info;
        curCount = elementCount;
        isLastNode = isLast;

        // A missDir of 0 turns positive; any other value turns negative.
        rotateAngle = info.missDir == 0 ? 10 : -10;
        coinNum = info.coinNum;
        isRotate = info.isRotate;

        // The player's shell count is set to the coin count, which limits firing on bonus stages.
        RPlayer.Instance.AwardMessageState(info.coinNum, _roadItemInfo.roadType);
    }

    /// <summary>
    /// 过关
    /// </summary>
    void PassLevel()
    {
        Debug.LogError("本关结束");
        RoadMgr.Instance.PassLevel();
        StartCoroutine(PassParticle());
        SoundSys.Instance.PlaySoundByType(SoundType.openBox, 1, 1);
    }

    /// <summary>
    /// Two bursts appear at once, then a third one second later at the lower point.
    /// </summary>
    IEnumerator PassParticle()
    {
        CreateParticle(transform.position + new Vector3(0, 8, 2));
        CreateParticle(transform.position + new Vector3(0, 1, -2));
        yield return new WaitForSeconds(1f);
        CreateParticle(transform.position + new Vector3(0, 1, -2));
    }

    private void CreateParticle(Vector3 pos)
    {
        var go = GameObject.Instantiate(particleGo);
        // Parenting to null keeps the particle in world space, independent of the rotating pillar.
        go.transform.SetParent(null);
        go.transform.position = pos;
    }
}
