/*
 * Builds and runs the road of the current level. Awake publishes Instance, and Start builds the
 * road for SceneControl.Instance.CurLevel. GenerateLevelRoad maps the level to a stage,
 * instantiates its prefab under this object, replaces the previous clip and starts the first
 * segment's spawner. StartPlayerMove steps through the segments in roadItems. PassLevel,
 * EnterNextLevel, RestartGame, ReVive and GameOver tie the level flow to SceneControl, RPlayer and
 * PlayWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RoadMgr : MonoBehaviour
{
    [Header("道路资源引用")]
    public roadListConfig roadListConfig;
    [Header("关卡信息")]
    public RoadSpliceConfig stageConfig;
    [Header("礼花粒子")]
    public GameObject particleGo;

    [HideInInspector]
    public Material _passAwardMT;
    [HideInInspector]
    public Material _pillarMT; // 每关柱子皮肤材质
    
    /// <summary>
    /// obstacleTrigger instances subscribe on enable; a hit invokes this with true, which sets the
    /// trigger flag of every enabled subscriber.
    /// </summary>
    public Action<bool> SetShellLayer;

    public static RoadMgr Instance;

    // 当前关卡引用
    public RoadClip curRoadClip;
    // 关卡分段
    public List<RoadItem> roadItems;

    int _curRoadItemIndex = 0;// 当前路段id

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        InitData();
    }

    void Update()
    {

    }

    // 初始化数据
    void InitData()
    {
        GenerateLevelRoad(SceneControl.Instance.CurLevel);
    }

    // 生成关卡路面(StageId:关卡[0-9])
    void GenerateLevelRoad(int StageId)
    {
        // Levels past the prefab count wrap back into 1..N: with N = 10, level 23 becomes (22 %
        // 10) + 1 = 3, while level 10 stays 10.
        if (StageId > roadListConfig.ReturnRoadClipNum())
        {
            StageId = (StageId - 1) % roadListConfig.ReturnRoadClipNum()+1;
        }
        // The stage id must exist in stageConfig, and its stageName must match a prefab name in
        // roadListConfig.
        GameObject go = roadListConfig.GetRoadPrefab(stageConfig.GetStageInfo(StageId).stageName);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // 销毁前一个关卡
        if(curRoadClip != null)
        {
            // Destroy takes effect at the end of the frame, and it runs only after the new clip
            // already exists.
            Destroy(curRoadClip.gameObject);
        }
        curRoadClip = go.GetComponent<RoadClip>();
        // 生成一个柱子皮肤材质
        curRoadClip.SetPillarMaterial(_pillarMT);

        RoadItemGround ground = go.GetComponentInChildren<RoadItemGround>();
        roadItems = ground.ReturnRoadItems();
        _curRoadItemIndex = 0;
        // The first segment spawns immediately; each later segment starts only when the player
        // reaches it in StartPlayerMove.
        roadItems[0].StartSpawner();
    }

    // 开始主玩家奔跑移动:1.进入下一站位置2.步骤生成
    public void StartPlayerMove()
    {
        // The index advances first so the move targets the next segment's movePos. On the last
        // segment the index stays put and the player moves to the current segment again.
        EnterNextNode();
        // 角色移动动画
        StartCoroutine(RPlayer.Instance.moveCarAnimation(roadItems[_curRoadItemIndex].movePos.position, () =>
         {
             // The callback reads _curRoadItemIndex when the animation ends, so it starts the
             // spawner of the segment that is current at that moment.
             roadItems[_curRoadItemIndex].StartSpawner();
         }));
    }

    public void EnterNextNode()
    {
        if (_curRoadItemIndex >= roadItems.Count - 1) {
            return;
        }
        _curRoadItemIndex++;
        PlayWindow.Instance.SetBarImage();
    }

    // 通关
    public void PassLevel()
    {
        PlayWindow.Instance.PassLevel();
        // Play stops before the counter advances; AddCurLevel saves the new level, which
        // EnterNextLevel then builds.
        SceneControl.Instance.isPlaying = false;
        // 关卡增加
        SceneControl.Instance.AddCurLevel();
    }

    // 进入下一关
    public void EnterNextLevel()
    {
        RPlayer.Instance.InitData();
        // 生成新关卡
        GenerateLevelRoad(SceneControl.Instance.CurLevel);
        // 重置数据-开始游戏
        SceneControl.Instance.isPlaying = true;
    }

    // 重新游戏
    public void RestartGame()
    {
        // 重置当前局数据
        SceneControl.Instance.ReStartGame();
        RPlayer.Instance.InitData();
        // Score, coins and the revive flag are cleared but the level is not, so the same stage is
        // rebuilt.
        GenerateLevelRoad(SceneControl.Instance.CurLevel);
    }

    public void ReVive()
    {
        SceneControl.Instance.isPlaying = true;
        RPlayer.Instance.ReVive();
        roadItems[_curRoadItemIndex].ReVive();
    }

    public void GameOver()
    {
        SceneControl.Instance.isPlaying = false;
        RPlayer.Instance.Die();
    }

    public int GetCurRoadItemIndex()
    {
        return _curRoadItemIndex;
    }
}
