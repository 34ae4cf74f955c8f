/*
 * In-game HUD and flow controller, reachable through the static Instance set in Awake. Enabling it
 * hides the pass, revive and result panels, rebuilds the progress bar, sets bullet visibility and
 * the level label, shows a banner ad and subscribes to the revive ad result. Update mirrors score,
 * jewels and bullet count every frame. Game code calls Die to open the revive panel and PassLevel
 * to mark progress and, a second later, show the pass panel. Button handlers advance, revive,
 * restart or return to the main window through RoadMgr, UIMgr and AdControl.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayWindow : MonoBehaviour
{
    public static PlayWindow Instance;

    [Header("分数")]
    public Text _curScore;

    [Header("当前关卡")]
    public Text _levelText;

    [Header("钻石数量")]
    public Text _jewelText;

    [Header("通关")]
    public GameObject passGo;

    [Header("复活")]
    public GameObject reviveGo;

    [Header("结算")]
    public GameObject resultGo;

    [Header("关卡进度")]
    public GameObject barGo;

    [Header("子弹")]
    public GameObject shellGo;

    [Header("子弹数量")]
    public Text shellNumText;

    public GameObject effetPartent;

    #region Unity生命周期

    void Awake()
    {
        // Set in Awake, so other objects can use Instance only once this window has awoken.
        Instance = this;
    }

    void OnEnable()
    {
        Init();
        AdControl.Instance.ShowAd(AdLocation.playingWindowBanner);
        AdControl.Instance.eventDic.RegistEvent(AdControl.EventCode.revive, AndroidCallBack);
    }

    void OnDisable()
    {
        // Pairs with the registration in OnEnable so revive results are handled only while this
        // window is active.
        AdControl.Instance.eventDic.RemoveEvent(AdControl.EventCode.revive, AndroidCallBack);
    }

    void Start()
    {

    }

    void Update()
    {
        _curScore.text = SceneControl.Instance.PlayScore.ToString();
        _jewelText.text = SceneControl.Instance.PlayCoin.ToString();

        // The C key plays the jewel effect by hand.
        if (Input.GetKeyDown(KeyCode.C))
        {
            CreateAwardJewelEffect();
        }

        shellNumText.text = "x" + RPlayer.Instance.ShellNum;
    }

    //刷新关卡
    private void Refresh()
    {
        _levelText.text = "关卡 " + SceneControl.Instance.CurLevel;
    }
    #endregion Unity生命周期
    #region UI订阅

    private void Init()
    {
        passGo.SetActive(false);
        reviveGo.SetActive(false);
        resultGo.SetActive(false);
        // The bar is rebuilt on every enable because the road item count may differ from the last
        // game.
        InitBarImage();
        ShellImageShow();
        Refresh();
    }


    public void Btn_OnNextLevelClick()
    {
        // The new level is entered before the bar is rebuilt, so the bar takes the new level's
        // road item count.
        RoadMgr.Instance.EnterNextLevel();
        InitBarImage();
        passGo.SetActive(false);
        Refresh();
        //设置环境
        EnvironmentSetting.Instance.SetEnvironment();
        ShellImageShow();
    }

    //复活 观看视频
    public void Btn_OnReviveClick()
    {
        AdControl.Instance.ShowAd(AdLocation.revive);
        // With ads off, the revive result is triggered directly through AdControl.AndroidCallBack
        // with a fixed argument, without waiting for an ad.
        if (!Launch.isShowAD)
        {
            AdControl.Instance.AndroidCallBack("1,1");
        }
    }

    //重新开始
    public void Btn_OnRestsrtClick()
    {
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        RoadMgr.Instance.RestartGame();
        resultGo.SetActive(false);
        AdControl.Instance.ShowAd(AdLocation.returnMain);
    }

    //返回主界面
    public void Btn_OnReturnMainWindowClick()
    {
        UIMgr.Instance.ChangeWindow(UIWindowID.Main);
        RoadMgr.Instance.RestartGame();
        resultGo.SetActive(false);
        AdControl.Instance.ShowAd(AdLocation.returnMain);
    }


    //死亡
    public void Die()
    {
        reviveGo.SetActive(true);
        AdControl.Instance.ShowAd(AdLocation.defeat);
    }

    //通关
    public void PassLevel()
    {
        // The bar is updated at once; the pass panel and ad wait one second in SuccessLevel.
        SetBarImage();
        StartCoroutine(SuccessLevel());
    }

    private IEnumerator SuccessLevel()
    {
        yield return new WaitForSeconds(1f);
        passGo.SetActive(true);
        AdControl.Instance.ShowAd(AdLocation.success);
    }
    #endregion
    #region  游戏内容
    //初始化进度
    private void InitBarImage()
    {
        barGo.GetComponent<BarGroup>().InitItem();
    }

    public void SetBarImage()
    {
        barGo.GetComponent<BarGroup>().SetImage();
    }

    public void CreateAwardJewelEffect()
    {
        effetPartent.GetComponent<CreateJewelEffects>().CreateJewelEffect();
    }

    //子弹
    private void ShellImageShow()
    {
        // Bullets are shown only when the player is on a BonusStage road.
        shellGo.SetActive(RPlayer.Instance._roadType == RoadType.BonusStage);
    }

    /// <summary>
    /// Revive ad result: success revives through RoadMgr and closes the revive panel; failure
    /// leaves it open.
    /// </summary>
    private void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }
        RoadMgr.Instance.ReVive();
        reviveGo.SetActive(false);
    }

    #endregion
}
