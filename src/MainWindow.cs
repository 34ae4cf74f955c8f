/*
 * Main menu window. On enable it refreshes the level, jewel count, sound icon and free-jewel
 * button, shows the banner ad and subscribes to the free-jewel ad result; on disable it
 * unsubscribes, so the handler is registered only while the window is active. Buttons open the
 * skin dialog, start a game, toggle sound or request the free-jewel ad. A successful ad grants 10
 * jewels through AndroidCallBack. A LeftShift key test draws random numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainWindow : MonoBehaviour
{
    [Header("关卡等级")]
    [SerializeField]
    private Text _levelText;

    [Header("钻石数量")]
    public Text _jewelText;

    [Header("声音图片")]
    public Image _voiceImage;

    [Header("声音开")]
    public Sprite openSprite;

    [Header("声音关")]
    public Sprite closeSprite;

    [Header("免费钻石按钮")]
    public GameObject _freeJewelGo;

    #region  Unity声明周期

    private void OnEnable()
    {
        Refresh();
        AdControl.Instance.ShowAd(AdLocation.mainWindowBanner);
        AdControl.Instance.eventDic.RegistEvent(AdControl.EventCode.freeJewel, AndroidCallBack);
    }

    private void OnDisable()
    {
        // Pairs with the registration in OnEnable so a hidden window does not react to the ad
        // result.
        AdControl.Instance.eventDic.RemoveEvent(AdControl.EventCode.freeJewel, AndroidCallBack);
    }

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            RandomNumber(5);
        }
    }
    #endregion  Unity生命周期

    #region UI 绑定

    //皮肤的界面
    public void Btn_OnSkinDlgClick()
    {
        UIMgr.Instance.ShowDlg(UIDlgId.SkinDlag);
    }

    public void Btn_OnStartGameClick()
    {
        SceneControl.Instance.StartPlayerGame();
        UIMgr.Instance.ChangeWindow(UIWindowID.Playing);
    }


    public void Btn_OnVoiceControlClick()
    {
        // Toggles the setting, has SoundSys apply it, then Refresh swaps the icon to match.
        SoundManager.Instance.SetSoundEffectStatus();
        SoundSys.Instance.refresh();
        Refresh();
    }


    public void Btn_OnFreeJewelClick()
    {
        AdControl.Instance.ShowAd(AdLocation.freeJewel);
    }

    /// <summary>
    /// Runs when the free-jewel ad finishes; a failed ad changes nothing.
    /// </summary>
    private void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }
        GoldMgr.Instance.AddGold(10);
        // Setting the key to 0 makes Refresh hide the free-jewel button, which shows only when the
        // key is 1.
        PlayerPrefs.SetInt(Launch.Instance.Key_FirstPlayerGameT, 0);
        Refresh();

        UIMgr.Instance.ShowTip(UITipId.freeJewel, Params.Factory.Create(10));
    }
    #endregion UI绑定

    #region 私有方法

    private void Refresh()
    {
        _levelText.text = "关卡 " + SceneControl.Instance.CurLevel;
        _jewelText.text = GoldMgr.Instance.GetCoin.ToString();
        _voiceImage.sprite = SoundManager.Instance.GetSoundEffectStatus ? openSprite : closeSprite;
        if (Launch.isShowAD)
        {
            // The button shows only when ads are on and the stored key equals 1.
            _freeJewelGo.SetActive(PlayerPrefs.GetInt(Launch.Instance.Key_FirstPlayerGameT) == 1);
        }
        else
        {
            _freeJewelGo.SetActive(false);
        }
    }
    #endregion 私有方法

    #region  测试方案
    /// <summary>
    /// Draws distinct integers from 0 to 35 until `num` are collected, logging each repeat; a num
    /// above 36 would never finish.
    /// </summary>
    private System.Collections.Generic.HashSet<int> RandomNumber(int num)
    {
        System.Collections.Generic.HashSet<int> list = new System.Collections.Generic.HashSet<int>();
        while (list.Count < num)
        {
            int nValue = Random.Range(0, 36);
            if (list.Contains(nValue))
            {
                Debug.LogError("nValue == " + nValue);
            }
            list.Add(nValue);
        }
        return list;
    }

    #endregion
}
