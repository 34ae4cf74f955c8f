/*
 * Keeps track of which skins the player owns, which one is in use and how many ad videos were
 * watched per skin, all persisted in PlayerPrefs. The lazily created singleton reads its
 * SkinConfig from Launch.Instance, so Launch must exist before first use. LoadSkinStatus must run
 * before any method that touches the dictionaries. Ownership and video counts are stored as text
 * of the form "current:id, value;id, value;" and read back by ParseSkinByString.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinMgr
{
    private static SkinMgr _instance;

    private readonly string Key_SkinStatus = "Key_SkinStatus";                  //记录皮肤使用状态(Key_skinStatus:index(当前皮肤),id(拥有皮肤), id;...)
    private readonly string Key_curSkinIndex = "Key_curSkinIndex";              //当前皮肤
    private readonly string Key_SkinVedioNumStatus = "Key_SkinVedioNumStatus";  //记录广告皮肤观看次数状态(Key_skinStatus:id(皮肤), countid)

    /// <summary>
    /// Keys are owned skin ids; entries added in this class get the value 1.
    /// </summary>
    public Dictionary<int, int> dicSkins;                                       // 记录拥有的皮肤和对应状态
    /// <summary>
    /// Values are the videos watched so far; GetSkinVedioNum subtracts them from the skin's
    /// required num.
    /// </summary>
    public Dictionary<int, int> dicSkinVedioNums;                               // 广告皮肤观看剩余次数

    private int _curSkinIndex = 1;                                              // 初始索引
    private SkinConfig _skinConfig;

    private SkinMgr()
    {
        _skinConfig = Launch.Instance._skinConfig;
    }

    public static SkinMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkinMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 当前使用的皮肤类型
    /// </summary>
    public int CurSkinIndex
    {
        get
        {
            return _curSkinIndex;
        }
    }

    public void LoadSkinStatus()
    {
        dicSkins = new Dictionary<int, int>();
        dicSkinVedioNums = new Dictionary<int, int>();

        // On the very first launch skin 1 is granted and saved before stored data is read, so it
        // is both owned and current.
        if (Launch.isFirstEnterGame)
        {
            AddSkin(1);
        }
        //拥有皮肤
        string data = PlayerPrefs.GetString(Key_SkinStatus, string.Empty);
        // Passing checkExist as true keeps entries already added, such as skin 1 above, instead of
        // adding them twice.
        ParseSkinByString(data, ref dicSkins, true);
        //当前皮肤
        _curSkinIndex = PlayerPrefs.GetInt(Key_curSkinIndex, 1);
        Debug.LogError("_curSkinIndex + " + _curSkinIndex);

        //广告皮肤观看次数
        string vediodata = PlayerPrefs.GetString(Key_SkinVedioNumStatus, string.Empty);
        ParseSkinByString(vediodata, ref dicSkinVedioNums, true);
    }

    /// <summary>
    /// 添加皮肤
    /// </summary>
    public void AddSkin(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }

        // Adding a skin that is already owned only makes it current.
        if (!dicSkins.ContainsKey(iSkinIndex))
        {
            dicSkins.Add(iSkinIndex, 1);
        }

        // Adding a skin also equips it.
        _curSkinIndex = iSkinIndex;
        SaveStatus();
    }

    public void SaveStatus()
    {
        // With current skin 2 and skins 1 and 2 owned, this writes "2:1, 1;2, 1;".
        string status = string.Format("{0}:", _curSkinIndex);
        foreach (var item in dicSkins)
        {
            status += string.Format("{0}, {1};", item.Key, item.Value);
        }
        PlayerPrefs.SetInt(Key_curSkinIndex, _curSkinIndex);
        PlayerPrefs.SetString(Key_SkinStatus, status);
    }

    private void SaveSkinVedioNum(int index)
    {
        // The prefix is the skin last watched; ParseSkinByString reads past it.
        string status = string.Format("{0}:", index);
        foreach (var item in dicSkinVedioNums)
        {
            status += string.Format("{0}, {1};", item.Key, item.Value);
        }
        PlayerPrefs.SetString(Key_SkinVedioNumStatus, status);
    }

    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="iSkinIndex"></param>
    public void SwitchSkin(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }

        _curSkinIndex = iSkinIndex;
        SaveStatus();
    }

    public int GetSkinTotalNumber()
    {
        return _skinConfig.GetSkinNum();
    }

    public SkinItemInfo GetSkinItemInfo(int index)
    {
        return _skinConfig.GetSkinInfo(index);
    }

    //购买成功
    public void BuySkin(int iSkinIndex)
    {
        Debug.LogError("BuySkin" + iSkinIndex);
        // Buying the skin already in use, or an unknown skin, does nothing.
        if (iSkinIndex == _curSkinIndex || _skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }

        if (!dicSkins.ContainsKey(iSkinIndex))
        {
            dicSkins.Add(iSkinIndex, 1);
        }

        _curSkinIndex = iSkinIndex;
        SaveStatus();
    }

    //是否拥有皮肤
    public bool isOwnSkin(int iSkinIndex)
    {
        if (dicSkins.ContainsKey(iSkinIndex))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //观看视频增加对应观看记录
    public void AddSkinVedioNum(int iSkinIndex, System.Action cb = null)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return;
        }
        // A view counts only for skins that are not yet owned and are of video type; reaching the
        // required number of views grants and equips the skin.
        if (!dicSkins.ContainsKey(iSkinIndex) && _skinConfig.IsVedioType(iSkinIndex))
        {
            if (dicSkinVedioNums.ContainsKey(iSkinIndex))
            {
                dicSkinVedioNums[iSkinIndex]++;
            }
            else
            {
                dicSkinVedioNums.Add(iSkinIndex, 1);
            }

            // Example: a skin needing 3 views is granted on the third call, when 3 - 3 = 0.
            if (GetSkinVedioNum(iSkinIndex) <= 0)
            {
                AddSkin(iSkinIndex);
            }
        }
        // The video counts are saved and cb runs even when nothing was counted, but not when the
        // skin is unknown.
        SaveSkinVedioNum(iSkinIndex);
        if (cb != null)
        {
            cb();
        }
    }

    //获取观看视频剩余次数
    public int GetSkinVedioNum(int iSkinIndex)
    {
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return 0;
        }
        if (dicSkinVedioNums.ContainsKey(iSkinIndex))
        {
            // Remaining views are the skin's num minus the views so far; unknown skins report 0.
            return _skinConfig.GetSkinInfo(iSkinIndex).num - dicSkinVedioNums[iSkinIndex];
        }
        else
        {
            return _skinConfig.GetSkinInfo(iSkinIndex).num;
        }
    }

    /// <summary>
    /// 获取当前皮肤类型(金币购买 or 观看视频)
    /// </summary>
    /// <param name="iSkinIndex"></param>
    /// <returns></returns>
    public bool IsVedioType(int iSkinIndex)
    {
        return _skinConfig.IsVedioType(iSkinIndex);
    }

    // 过关类型
    public bool IsPassLevelType(int index)
    {
        return _skinConfig.IsPassLevelType(index);
    }

    /// <summary>
    /// 获取关卡数
    /// </summary>
    /// <param name="iSkinIndex"></param>
    public int GetLevelNum(int iSkinIndex)
    {
        // Uses the same subtraction as GetSkinVedioNum.
        if (_skinConfig.GetSkinInfo(iSkinIndex) == null)
        {
            return 0;
        }
        if (dicSkinVedioNums.ContainsKey(iSkinIndex))
        {
            return _skinConfig.GetSkinInfo(iSkinIndex).num - dicSkinVedioNums[iSkinIndex];
        }
        else
        {
            return _skinConfig.GetSkinInfo(iSkinIndex).num;
        }
    }

    //检测奖励皮肤
    public bool CheckPassLevelType(int curLevel, out int skinIndex)
    {
        skinIndex = 0;
        var dic = _skinConfig.ReturnPassLevelDic();
        // TryGetValue leaves 0 when curLevel has no reward, so 0 means no skin.
        dic.TryGetValue(curLevel, out skinIndex);
        if(skinIndex != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 金币能否买得起皮肤
    /// </summary>
    /// <returns></returns>
    public bool IsEnoughCoinBuySkin()
    {
        bool isenough = false;
        // Only the first skin not owned, in index order from 1, is checked against the current
        // coins; owning every skin gives false.
        for (int i = 1; i <= GetSkinTotalNumber(); i++)
        {
            if (!isOwnSkin(i))
            {
                isenough = (GoldMgr.Instance.GetCoin >= _skinConfig.GetSkinInfo(i).price);
                break;
            }
        }

        return isenough;
    }


    /// <summary>
    /// 解析皮肤数据 data=index:id,num;result=dic
    /// </summary>
    /// <param name="data"></param>
    /// <param name="dic"></param>
    /// <param name="checkExist"></param>
    private void ParseSkinByString(string data, ref Dictionary<int, int> dic, bool checkExist)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }

        //拆分当前页和解锁数据
        string[] idarr = data.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);

        // For "2:1, 1;3, 1;" the part after the colon is used; with no colon the whole string is
        // parsed.
        string sdata = string.Empty;
        if (idarr.Length >= 2)
        {
            sdata = idarr[1];
        }
        else
        {
            // A string holding only a prefix, such as "3:", leaves "3", whose single field is
            // skipped below, so the dictionary stays empty.
            sdata = idarr[0];
        }

        if (sdata == null)
        {
            return;
        }

        //拆分解锁的id
        string[] ids = sdata.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var id in ids)
        {
            // int.Parse accepts the space after each comma; a non-numeric field throws.
            string[] info = id.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (info.Length >= 2)
            {
                int skinId = int.Parse(info[0]);
                int skinNum = int.Parse(info[1]);

                // When checkExist is false, a repeated id makes Add throw.
                if (!checkExist || !dic.ContainsKey(skinId))
                    dic.Add(skinId, skinNum);
            }
        }
    }
}
