using UnityEngine;

/// <summary>
/// 关卡分段：一圈砖块和它的动态障碍
/// </summary>
public class RoadItem : MonoBehaviour
{
    [Header("砖块管理")]
    public PillarElementSpawner pillarElementSpawner;

    [Header("障碍管理")]
    public ObstacleSpawner obstacleSpawner;

    [Header("角色停靠点")]
    public Transform movePos;

    /// <summary>
    /// The spawner's _roadItemInfo is set first, since InitSpawner reads its road type.
    /// </summary>
    public void InitData(RoadItemInfo info, bool isLast)
    {
        pillarElementSpawner._roadItemInfo = info;
        pillarElementSpawner.InitSpawner(info.pillarElementInfo, isLast);
        obstacleSpawner.InitSpawner(info.obstacleInfo, info.roadType == RoadType.normal);
    }

    public void StartSpawner()
    {
        pillarElementSpawner.StartSpawner();
        obstacleSpawner.StartSpawner();
    }

    // 复活：重新生成本段砖块
    public void ReVive()
    {
        pillarElementSpawner.StartSpawner();
    }
}
