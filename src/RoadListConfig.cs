/*
 * Asset holding the level road prefabs, looked up by prefab name through a map built on first use.
 * RoadMgr instantiates levels through GetRoadPrefab and wraps level numbers with
 * ReturnRoadClipNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class roadListConfig : ScriptableObject
{
	public List<GameObject> listRoadPrefab;

	public Dictionary<string, GameObject> dicNamePrefab;

	public void Deserialize()
	{
		dicNamePrefab = new Dictionary<string, GameObject>();
		if (listRoadPrefab != null)
		{
			foreach (GameObject tmp in listRoadPrefab)
			{
				// Null slots are skipped and prefabs sharing a name collapse into one key, so
				// ReturnRoadClipNum can be lower than listRoadPrefab.Count.
				if (tmp!= null)
				{
					dicNamePrefab[tmp.name] = tmp;
				}
			}
		}
	}

	// 根据预制名获取实例化 关卡架子
	public GameObject GetRoadPrefab(string name)
	{
		if (dicNamePrefab == null)
		{
			Deserialize();
		}
		GameObject tmp = null;
		dicNamePrefab.TryGetValue(name, out tmp);
		if (!tmp)
		{
			Debugger.LogError("Cannot find Road Prefab with name " + name);
			return null;
		}
		return GameObject.Instantiate(tmp);
	}

	public int ReturnRoadClipNum()
	{
		if (dicNamePrefab == null)
		{
			Deserialize();
		}
		return dicNamePrefab.Count;
	}
}
