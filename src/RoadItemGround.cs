/*
 * Holds the road item info list and, on request, gives each RoadItem child its info by matching
 * index, flagging the last one.
 */
using System.Collections.Generic;
using UnityEngine;

//角色交互物的位置参数
public class RoadItemGround : MonoBehaviour
{

    public List<RoadItemInfo> roadItemInfos;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }

    //返回
    public List<RoadItem> ReturnRoadItems()
    {
        // The `true` argument includes inactive children; array order is hierarchy order, matching
        // spawn order.
        RoadItem[] array = transform.GetComponentsInChildren<RoadItem>(true);
        List<RoadItem> roadItems = new List<RoadItem>(array);
        for (int i = 0; i < array.Length; i++)
        {
            // Only the final item is passed true, e.g. item 4 of 5.
            if (i == array.Length - 1)
            {
                array[i].InitData(roadItemInfos[i], true);
            }
            else
            {
                array[i].InitData(roadItemInfos[i], false);
            }
        }
        return roadItems;
    }
}
