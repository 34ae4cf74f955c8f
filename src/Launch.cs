/*
 * Runs the game's startup loading once. Awake publishes the static Instance, then the Start
 * coroutine records whether this is the first launch and initializes scene, gold, sound, skin and
 * config data one step per frame. Only after that does it activate sceneStart. Other classes later
 * read the config assets held here through Launch.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Launch类主要用于配置数据的读取和加载
/// </summary>
public class Launch : MonoBehaviour
{
    public PillarElementTypeConfig _obstacleTypeConfig;
    public PillarElementListConfig _obstacleTypeListConfig;
    public SkinConfig _skinConfig;
    public PillarElementListConfig _carModeListConfig;
    public SkinImageConfig _skinImageConfig;

    public static Launch Instance;

    public GameObject sceneStart;

    /// <summary>
    /// A stored 0, which is also the default when the key is absent, means the game has never been
    /// entered; LoadingData then sets it to 1.
    /// </summary>
    private readonly string Key_FirstEnterGame = "Key_RoundHit_FirstEnterGame";       //首次进入游戏
    public readonly string Key_FirstPlayerGameT = "Key_RoundHit_FirstPlayerGameT";    //首次开始逻辑
    public static bool isFirstEnterGame = true;

    public static bool isShowAD = true;

    [Header("是否开启测试路段")]
    public bool isOpen;
    [Header("测试路段index")]
    public int index;

    private void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(LoadingData());
        sceneStart.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator LoadingData()
    {
        PlayerPrefs.SetInt(Key_FirstPlayerGameT, 1);

        if (PlayerPrefs.GetInt(Key_FirstEnterGame, 0) == 0)
        {
            PlayerPrefs.SetInt(Key_FirstEnterGame, 1);
            isFirstEnterGame = true;
        }
        else
        {
            isFirstEnterGame = false;
        }

        yield return null;
        SceneControl.Instance.LoadingData(index,isOpen);

        yield return null;
        GoldMgr.Instance.Init();
        SoundManager.Instance.InitData();

        yield return null;
        // isFirstEnterGame must already be set at this point, because LoadSkinStatus reads it to
        // grant the first skin.
        SkinMgr.Instance.LoadSkinStatus();

        yield return null;
        _skinImageConfig.Deserialize();

        yield return null;
        _carModeListConfig.Deserialize();

        yield return null;
    }
}
