/*
 * Parses level layout rows into SpliceInfo and serves them by stageId through RoadSpliceConfig,
 * whose map is built on first lookup. Each row names the road prefab, lists per-pillar element
 * type ids and obstacle type ids, and gives the road type. RoadMgr picks a level's prefab through
 * the stageName returned by GetStageInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class SpliceInfo {
    public int stageId = 0; // 编号
    public string stageName; // 关卡名
    public string desc; // 配置描述
    public int itemNum = 0; // 默认柱子数量
    public List<int> listElementTypeid;   // 排列柱子id数组
    public List<int> listObstacleTypeid; // 排列障碍物id数组
    public RoadType roadType = RoadType.normal;
    //1 ;6 ;小冲击;5 ;1,2,1,2,1;1,1,10,12,1;0
    public static SpliceInfo Parse(List<string> list)
    {
        // Columns are read by position: 0 stageId, 1 stageName, 2 desc, 3 itemNum, 4 and 5 the
        // comma lists, 6 the road type. int.Parse accepts the trailing spaces seen in the sample
        // rows.
        SpliceInfo ginfo = new SpliceInfo()
        {
            stageId = int.Parse(list[0]),
            stageName = list[1],
            desc = list[2],
            itemNum = int.Parse(list[3]),
        };
        ginfo.listElementTypeid = Common.ParseCommaString(list[4]);
        // A length mismatch is only logged; the row is still returned and stored with its lists as
        // parsed.
        if (ginfo.listElementTypeid.Count != ginfo.itemNum)
        {
            Debug.LogError("RoadSpliceConfig 表格_柱子配件配置错误，请检查！" + ginfo.stageName);
        }
        ginfo.listObstacleTypeid = Common.ParseCommaString(list[5]);
        if (ginfo.listObstacleTypeid.Count != ginfo.itemNum)
        {
            Debug.LogError("RoadSpliceConfig 表格_障碍物配置错误，请检查！" + ginfo.stageName);
        }
        // 平面类型
        ginfo.roadType = (RoadType)int.Parse(list[6]);

        return ginfo; 
    }

    //这是一个特殊字符串例子(可忽略)：;3 ;小石头高平面连接H;11 ;5,19,22;1 ;0
	public static List<int> ParseSpecialString(string str, int num)
    {
        // Parses str once per item, giving num copies of the same value: str "5" with num 3 yields
        // [5, 5, 5], and num 0 or less yields an empty list.
        List<int> listInfo = new List<int>();
        for (int i = 0; i < num; i++)
        {
            listInfo.Add(int.Parse(str));
        }
        return listInfo;
    }
}

/// <summary>
/// Stage table keyed by stageId; reset refills the rows without touching _dic, so initDict must run
/// again once lookups have happened.
/// </summary>
public class RoadSpliceConfig : AbstractConfig
{//3 ;钢铁赛车;20HuoChe ;6 ;5,5,5,1,5,5;1 ;0
    Dictionary<int, SpliceInfo> _dic;
    [SerializeField]
    List<SpliceInfo> _spliceInfos;

    public override void reset(List<List<string>> data) {
        if (_spliceInfos == null)
        {
            _spliceInfos = new List<SpliceInfo>();
        }
        else
        {
            _spliceInfos.Clear();
        }
        foreach (var item in data)
        {
            _spliceInfos.Add(SpliceInfo.Parse(item));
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
            _dic = new Dictionary<int, SpliceInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var item in _spliceInfos)
        {
            // A repeated stageId keeps the last row.
            _dic[item.stageId] = item;
        }
    }

    public SpliceInfo GetStageInfo(int sId)
    {
        SpliceInfo tInfo = null;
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

    public int GetStageNum()
    {
        if (_dic == null)
        {
            initDict();
        }

        // Counts distinct stageIds, not raw rows.
        return _dic.Count;
    }
}
