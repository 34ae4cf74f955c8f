/*
 * Builds one SkinItem per skin from itemPrefab under this transform and highlights the one
 * matching SkinMgr's current skin. Skin ids start at one while the list is zero based, so the
 * current id minus one is the list index to select.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SkinGroup : MonoBehaviour {

    [Header("item预设")]
    public GameObject itemPrefab;

    public List<SkinItem> skinItems;

    bool isCreated = false;

    // Use this for initialization
    void Start () {
		if(isCreated)
        {
            return;
        }

        GenerateSkinItem();
        SelectItem(SkinMgr.Instance.CurSkinIndex - 1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable the generated items do not exist yet;
        // Start's own SelectItem applies the highlight after building them.
        SelectItem(SkinMgr.Instance.CurSkinIndex - 1);
    }

    public void SelectItem(int index)
    {
        // Exactly one item is marked selected; an index outside the list, such as -1, clears every
        // highlight.
        for (int i = 0; i < skinItems.Count; i++)
        {
            if(index == i)
            {
                skinItems[i].selectRefresh(true);
            }
            else
            {
                skinItems[i].selectRefresh(false);
            }
        }
    }

    public void GenerateSkinItem()
    {
        int length = SkinMgr.Instance.GetSkinTotalNumber();
        
        // Skin ids start at 1, so slot i requests id i + 1.
        for (int i = 0; i < length; i++)
        {
            GameObject item = GameObject.Instantiate(itemPrefab);
            item.SetActive(true);
            item.transform.SetParent(transform);
            // SetParent keeps the world transform, so the local scale is reset to one afterwards.
            item.transform.localScale = Vector3.one;
            SkinItem skinItem = item.GetComponent<SkinItem>();
            SkinItemInfo skinItemInfo = SkinMgr.Instance.GetSkinItemInfo(i + 1);
            skinItem.index = skinItemInfo.index;
            skinItem.skinGroup = this;
            skinItem.refresh();
            skinItems.Add(skinItem);
        }
        isCreated = true;
    }

}
