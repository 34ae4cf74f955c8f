/*
 * Asset mapping sprite names to skin icon sprites. Deserialize builds the map and skips empty
 * slots. GetSkinIcon returns the named sprite, or logs and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinImageConfig : ScriptableObject
{
	[Header("图片资源")]
	public List<Sprite> listSkinImage;

	public Dictionary<string, Sprite> _dicSkin;

	public void Deserialize()
	{
		_dicSkin = new Dictionary<string, Sprite>();
		if (listSkinImage != null)
		{
			foreach (Sprite tmp in listSkinImage)
			{
				if (!tmp)
                {
					continue;
                }
				_dicSkin[tmp.name] = tmp;
			}
		}
	}

	public Sprite GetSkinIcon(string name)
	{
		Sprite tmp = null;
		// There is no lazy build here, so Deserialize must already have run or _dicSkin is null.
		_dicSkin.TryGetValue(name, out tmp);
		if (!tmp)
		{
			Debugger.LogError("Cannot find image with name " + name);
			return null;
		}
		return tmp;
	}
}
