/*
 * Parses pillar element type rows into PillarElementTypeInfo and looks them up by index.
 * PillarElementTypeConfig.reset fills the serialized list through Parse, and initDict rebuilds the
 * index map. GetObstacleTypeInfo builds the map on its first call and returns null for an unknown
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PillarElementTypeInfo {
    public int index = 0;
    public string obName;
    public string dec; // 障碍物类型描述
    // 195;浮块;浮块_补
    public static PillarElementTypeInfo Parse(List<string> list)
    {
        // Columns are read by position: 0 is the integer index, 1 the name and 2 the description.
        // A row with fewer than three columns throws ArgumentOutOfRangeException, and a
        // non-numeric first column throws FormatException.
        PillarElementTypeInfo ginfo = new PillarElementTypeInfo()
        {
            index = int.Parse(list[0]),
            obName = list[1],
            dec = list[2],
        };
        return ginfo; 
    }
}

// 柱子元素type配置表解析
public class PillarElementTypeConfig : AbstractConfig {
    Dictionary<int, PillarElementTypeInfo> _dic;
    [SerializeField]
    List<PillarElementTypeInfo> lists;

    /// <summary>
    /// Leaves _dic as built, so initDict must be called after a reset if lookups have already run.
    /// </summary>
    public override void reset(List<List<string>> data)
    {
        if (lists == null)
        {
            lists = new List<PillarElementTypeInfo>();
        }
        else
        {
            lists.Clear();
        }
        foreach (var item in data)
        {
            lists.Add(PillarElementTypeInfo.Parse(item));
        }
    }
    
    public override void generalList()
    {
        throw new System.NotImplementedException();
    }

    public override void initDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, PillarElementTypeInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var item in lists)
        {
            // A repeated index keeps the last row.
            _dic[item.index] = item;
        }
    }

    public PillarElementTypeInfo GetObstacleTypeInfo(int sId)
    {
        PillarElementTypeInfo tInfo = null;
        if (_dic == null)
        {
            initDict();
        }

        if (_dic.ContainsKey(sId))
        {
            tInfo = _dic[sId];
        }
        return tInfo;
    }
}
