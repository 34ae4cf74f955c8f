/*
 * Holds one row of the obstacles table: an id, how many obstacles, their type ids and angles, and
 * the direction, speed, shape and loop type of their turning. Parse builds it from one row's
 * trimmed cells.
 */
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The rotating obstacles of one segment: which types at which angles, and how they turn.
/// </summary>
[System.Serializable]
public class ObstacleInfo
{
    public int obstacleId;
    public int obstacleNum;
    public List<int> obstacleTypeIds;
    public List<int> obstacleTypeAngles;
    public RotateDir rotateDir;
    public float speed; // 360/speed 秒转一圈
    public RotateShape rotateShape;
    public LoopType loopType;

    // 编号;障碍数量;障碍类型id数组;障碍角度数组;转向(-1/1);速度;旋转形态;循环方式
    // 1;2;1,2;0,180;1;45;0;0
    public static ObstacleInfo Parse(List<string> list)
    {
        // Cells are read by position; speed parses with the invariant culture so a dot marks
        // decimals, and the enum cells are cast from their ints.
        ObstacleInfo ginfo = new ObstacleInfo()
        {
            obstacleId = int.Parse(list[0]),
            obstacleNum = int.Parse(list[1]),
            obstacleTypeIds = Common.ParseCommaString(list[2]),
            obstacleTypeAngles = Common.ParseCommaString(list[3]),
            rotateDir = (RotateDir)int.Parse(list[4]),
            speed = float.Parse(list[5], System.Globalization.CultureInfo.InvariantCulture),
            rotateShape = (RotateShape)int.Parse(list[6]),
            loopType = (LoopType)int.Parse(list[7]),
        };
        return ginfo;
    }
}
