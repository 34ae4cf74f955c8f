/*
 * Scene singleton that registers inspector-assigned windows, tips and dialogs by their IDs and
 * shows them on request; ChangeWindow shows one window and hides every other. The dictionaries are
 * filled in Start, so calls made before then find nothing. Back or Escape shows the quit ad, then
 * either hands exit to Android or opens the exit dialog.
 */
using System.Collections.Generic;
using UnityEngine;
public enum UIWindowID
{
    None = 0,
    Main = 1,
    Result = 2,
    Playing = 3
}
public enum UITipId
{
    None = 0,
    buy = 1,
    jewel = 2,
    freeJewel = 3,
    doubleAward = 4
}

public enum UIDlgId
{
    None = 0,
    ResultDlg = 1,
    SkinDlag = 2,
    ExitGame = 3
}

public class UIMgr : MonoBehaviour
{
    [Header("Winow列表")]
    public NewUIWindow[] uiWindows;
    [Header("tip列表")]
    public NewUITip[] uiTips;
    [Header("dlg列表")]
    public NewUIDlg[] uiDlgs;
    public static UIMgr Instance;
    Dictionary<UIWindowID, NewUIWindow> _dicWindow = new Dictionary<UIWindowID, NewUIWindow>();
    Dictionary<UITipId, NewUITip> _dicTip = new Dictionary<UITipId, NewUITip>();
    Dictionary<UIDlgId, NewUIDlg> _dicDlg = new Dictionary<UIDlgId, NewUIDlg>();
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () {
        InitData();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            AdControl.Instance.ShowAd(AdLocation.quit, null);

            Debug.LogError("Input.GetKeyDown(KeyCode.Backspace)");
            // OnExit returning 1 means the Android side handles exit; any other value opens the
            // in-game exit dialog.
            if (AndroidUtil.Instance.OnExit() == 1)
            {
                Debug.LogError("走安卓的退出....");
            }
            else
            {
                Instance.ShowDlg(UIDlgId.ExitGame);
            }
        }
	}


    private void InitData()
    {
        for (int i = 0; i < uiWindows.Length; i++)
        {
            NewUIWindow w = uiWindows[i];
            UIWindowID id = w.window;
            // When two entries share an ID, the first in the array is kept; TryGetValue's out
            // overwrites w, which is why uiWindows[i] is read again.
            if (!_dicWindow.TryGetValue(id, out w))
            {
                _dicWindow[id] = uiWindows[i];
            }
        }
        for (int i = 0; i < uiTips.Length; i++)
        {
            NewUITip w = uiTips[i];
            UITipId id = w.tip;
            if (!_dicTip.TryGetValue(id, out w))
            {
                _dicTip[id] = uiTips[i];
            }
        }
        for (int i = 0; i < uiDlgs.Length; i++)
        {
            NewUIDlg w = uiDlgs[i];
            UIDlgId id = w.dlg;
            if (!_dicDlg.TryGetValue(id, out w))
            {
                _dicDlg[id] = uiDlgs[i];
            }
        }
    }

    public void ChangeWindow(UIWindowID id)
    {
        foreach (UIWindowID _id in _dicWindow.Keys)
        {
            if (id == _id)
            {
                _dicWindow[_id].Show();
            }
            else
            {
                _dicWindow[_id].Hide();
            }
        }
    }

    public void ShowDlg(UIDlgId id)
    {
                // The dictionary indexer throws KeyNotFoundException for an ID that was not
                // registered.
                _dicDlg[id].Show();
    }

    public void ShowTip(UITipId id, Params.Params p = null)
    {
        // Show comes before SetParam, so a listener that subscribes when the tip is enabled, as
        // TipPanel does, can be attached when the param arrives.
        _dicTip[id].Show();
        _dicTip[id].SetParam(p);
    }
}
