/*
 * Asset that maps prefab names to pillar element prefabs and builds its name map on first lookup.
 * GetElementPrefab returns a new instance, or logs and returns null. GetElementReference returns
 * the stored prefab itself, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PillarElementListConfig : ScriptableObject
{
	public List<GameObject> list;

	public Dictionary<string, GameObject> _dic;

	public void Deserialize()
	{
		_dic = new Dictionary<string, GameObject>();
		if (list != null)
		{
			foreach (GameObject tmp in list)
			{
				// Keyed by GameObject.name; a later entry with the same name wins.
				_dic[tmp.name] = tmp;
			}
		}
	}

	public GameObject GetElementPrefab(string name)
	{
		if (_dic == null)
		{
			Deserialize();
		}
		GameObject tmp = null;
		_dic.TryGetValue(name, out tmp);
		if (!tmp)
		{
			Debugger.LogError("Cannot find Road Prefab with name " + name);
			return null;
		}
		return GameObject.Instantiate(tmp);
	}

	public GameObject GetElementReference(string name)
	{
		if (_dic == null)
		{
			Deserialize();
		}
		GameObject tmp = null;
		_dic.TryGetValue(name, out tmp);
		return tmp;
	}
}
