/*
 * End-of-game result panel. On enable it shows the score, best score and this run's jewels, shows
 * a banner ad and subscribes to the double-award ad result. The double button appears only when
 * ads are on and some jewels were earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour
{
    public Text _curScore;
    public Text _heighestScore;
    public Text _awardText;
    public GameObject _awardGo;
    public GameObject _doubleButtonGo;
    private int _playerCoin;

    private void OnEnable()
    {
        AdControl.Instance.ShowAd(AdLocation.result);
        // The coin count is read once here, so the award stays fixed while the panel is open.
        _playerCoin = SceneControl.Instance.PlayCoin;
        _curScore.text = SceneControl.Instance.PlayScore.ToString();
        _heighestScore.text = "最高分：" + SceneControl.Instance.historyMaxScore;
        _awardText.text = "x" + _playerCoin;
        // With 0 jewels or ads off, there is nothing to double and no ad to watch.
        _doubleButtonGo.SetActive(_playerCoin > 0 && Launch.isShowAD);
        _awardGo.SetActive(true);
        AdControl.Instance.eventDic.RegistEvent(AdControl.EventCode.doubleAward, AndroidCallBack);
    }

    private void OnDisable()
    {
        AdControl.Instance.eventDic.RemoveEvent(AdControl.EventCode.doubleAward, AndroidCallBack);
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void Btn_OnDoubleAwardClick()
    {
        AdControl.Instance.ShowAd(AdLocation.resultDoubleAward);
    }

    private void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }
        // Hiding both objects keeps the award from being claimed twice.
        _doubleButtonGo.SetActive(false);
        _awardGo.SetActive(false);
        GoldMgr.Instance.AddGold(_playerCoin);
        // With 7 jewels, 7 more are added and the tip reports 14.
        UIMgr.Instance.ShowTip(UITipId.freeJewel, Params.Factory.Create(_playerCoin * 2));
    }
}
