/*
 * Parses skin rows and answers lookups by skin index, including whether a skin is unlocked by
 * video or by passing a level. reset fills the serialized row list. initDict builds the index map
 * together with a level-to-skin map, and every lookup except GetSkinNum builds them on first use.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class SkinItemInfo
{
    public int index;// 索引
    public string itemName;// 显示名
    public SkinType getType; // 获取方式
    public int price;// 价格
    public string modeName; // 资源名
    public int num; // 具体值

    // 索引;皮肤名;获取方式;单价;模型预制;具体值
    public static SkinItemInfo Parse(List<string> list)
    {
        // Columns are read by position: 0 index, 1 display name, 2 SkinType as an integer, 3
        // price, 4 model resource name, 5 num. For level skins, num is the level that unlocks the
        // skin.
        SkinItemInfo ginfo = new SkinItemInfo()
        {
            index = int.Parse(list[0]),
            itemName = list[1],
            getType = (SkinType)int.Parse(list[2]),
            price = int.Parse(list[3]),
            modeName = list[4],
            num = int.Parse(list[5]),
        };
        return ginfo; 
    }
}

public class SkinConfig : AbstractConfig {
    Dictionary<int, SkinItemInfo> _dic;
    /// <summary>
    /// Maps an unlocking level number to the index of the skin it unlocks.
    /// </summary>
    Dictionary<int, int> _dicPassLevel;
    #region 发布基础
    [SerializeField]
    List<SkinItemInfo> _skinItemInfos;
    #endregion
    public override void reset(List<List<string>> data)
    {
        if (_skinItemInfos == null)
        {
            _skinItemInfos = new List<SkinItemInfo>();
        }
        else
        {
            _skinItemInfos.Clear();
        }
        foreach (var item in data)
        {
            _skinItemInfos.Add(SkinItemInfo.Parse(item));
        }
    }

    public override void generalList()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Rebuilds _dic and _dicPassLevel from the current rows, so a second call drops old entries.
    /// </summary>
    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, SkinItemInfo>();
            _dicPassLevel = new Dictionary<int, int>();
        }
        else
        {
            _dic.Clear();
            _dicPassLevel.Clear();
        }
        foreach (var item in _skinItemInfos)
        {
            _dic[item.index] = item;
            if (item.getType == SkinType.level)
            {
                // For a level-type row with index 4 and num 10 this stores 10 → 4; two level skins
                // sharing a num keep the later one.
                _dicPassLevel[item.num] = item.index;
            }
        }
    }

    // 根据皮肤Id 返回皮肤
    public SkinItemInfo GetSkinInfo(int index)
    {
        SkinItemInfo tInfo = null;
        if (_dic == null)
        {
            initDict();
        }

        if (_dic.ContainsKey(index))
        {
            tInfo = _dic[index];
        }
        return tInfo;
    }

    // 皮肤总数
    public int GetSkinNum()
    {
        // Counts raw rows without building the map, so a repeated index is counted once per row,
        // unlike the entries in _dic.
        return _skinItemInfos.Count;
    }

    // 是否视屏解锁类型
    public bool IsVedioType(int index)
    {
        if (_dic == null)
        {
            initDict();
        }

        // An unknown index returns false rather than throwing.
        if (_dic.ContainsKey(index) && _dic[index].getType == SkinType.vedio)
        {
            return true;
        }
        return false;
    }

    // 是否通关解锁类
    public bool IsPassLevelType(int index)
    {
        if (_dic == null)
        {
            initDict();
        }

        if (_dic.ContainsKey(index) && _dic[index].getType == SkinType.level)
        {
            return true;
        }
        return false;
    }

    // 返回关卡皮肤索引字典
    public Dictionary<int,int> ReturnPassLevelDic()
    {
        if (_dic == null)
        {
            initDict();
        }
        // Returns the live dictionary; a later initDict clears and refills this same object.
        return _dicPassLevel;
    }
}
