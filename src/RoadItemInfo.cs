/*
 * Serializable description of one road node; it pairs the node's road type and index with the
 * pillar and obstacle data used to build it.
 */
using UnityEngine;

/// <summary>
/// 主赛道节点类型
/// </summary>
[System.Serializable]
public class RoadItemInfo
{
    public RoadType roadType;

    public int index;

    public PillarElementInfo pillarElementInfo;

    public ObstacleInfo obstacleInfo;

    public RoadItemInfo()
    {

    }

    public RoadItemInfo(PillarElementInfo peInfo, ObstacleInfo obInfo)
    {
        this.pillarElementInfo = peInfo;
        this.obstacleInfo = obInfo;
    }
}
