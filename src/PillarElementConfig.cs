/*
 * Keeps pillar element rows parsed from a table and finds them by elementId. reset refills the
 * serialized list, and initDict rebuilds the id map from it. GetElementInfo builds that map on
 * first use and returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

// 柱子配件
// 223;过道柱子;233;246;0.32;1.7;通道;[绿,黄]
public class PillarElementConfig : AbstractConfig {
	Dictionary<int, PillarElementInfo> _dic;
	[SerializeField]
	List<PillarElementInfo> _pillarElementsinfos;

	/// <summary>
	/// Does not touch _dic, so once a lookup has built it, initDict must run again before the new
	/// rows become visible.
	/// </summary>
	public override void reset(List<List<string>> data) {
		if (_pillarElementsinfos == null)
		{
			_pillarElementsinfos = new List<PillarElementInfo>();
		}
		else
		{
			_pillarElementsinfos.Clear();
		}
		foreach (var item in data)
		{
			_pillarElementsinfos.Add(PillarElementInfo.Parse(item));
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
			_dic = new Dictionary<int, PillarElementInfo>();
		}
		else
		{
			_dic.Clear();
		}
		foreach (var item in _pillarElementsinfos)
		{
			// Indexer assignment lets a later row with a repeated elementId replace the earlier
			// one instead of throwing.
			_dic[item.elementId] = item;
		}
	}

	public PillarElementInfo GetElementInfo(int sId)
	{
		PillarElementInfo tInfo = null;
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
