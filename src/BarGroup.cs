/*
 * Builds a level-progress strip of one LevelItem per road item in RoadMgr and marks the passed
 * ones. InitItem destroys the old items, clones levelItemGo once per road item with its pass image
 * hidden, and widens the strip to fit them. SetImage then shows the pass image on every item up to
 * the current road item; it relies on InitItem having filled itemList first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarGroup : MonoBehaviour
{
    public GameObject levelItemGo;
    /// <summary>
    /// Owns the cloned items, so ClearItemList can destroy them before a rebuild.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void InitItem()
    {
        // Without this, items from an earlier level would stay beside the new ones.
        ClearItemList();
        int num = RoadMgr.Instance.roadItems.Count;
        for (int i = 0; i < num; i++)
        {
            GameObject obj = Instantiate(levelItemGo);
            obj.transform.SetParent(transform);
            // Reparenting can change the scale, so it is set back to one.
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<LevelItem>().SetImageActiveSelf(false);
            obj.SetActive(true);
            itemList.Add(obj);
        }
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        // Each item gets 45 units of width, so 5 road items give a 225-wide strip; the height is
        // kept.
        rectTransform.sizeDelta = new Vector2(45 * num, rectTransform.sizeDelta.y);
        SetImage();
    }

    private void ClearItemList()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i]);
        }
        itemList.Clear();
    }

    public void SetImage()
    {
        int index = RoadMgr.Instance.GetCurRoadItemIndex();
        // The bound is inclusive of the current index: index 2 lights items 0, 1 and 2.
        for (int i = 0; i < index + 1; i++)
        {
            itemList[i].GetComponent<LevelItem>().SetImageActiveSelf(true);
        }
        Debug.LogError("curRoadItem  == " + index);
    }
}
