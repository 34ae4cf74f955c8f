using System.Collections.Generic;

/// <summary>
/// One ring of bricks: how it spawns, its coin bricks, its step direction and whether it turns by
/// itself.
/// </summary>
[System.Serializable]
public class PillarElementInfo
{
    public int elementId;
    public SpawnerType spType;
    public int coinNum;
    public missDir missDir;
    public bool isRotate;

    // 编号;生成方式;金币数;转向;是否自转
    // 1;0;3;0;0
    public static PillarElementInfo Parse(List<string> list)
    {
        PillarElementInfo ginfo = new PillarElementInfo()
        {
            elementId = int.Parse(list[0]),
            spType = (SpawnerType)int.Parse(list[1]),
            coinNum = int.Parse(list[2]),
            missDir = (missDir)int.Parse(list[3]),
            isRotate = int.Parse(list[4]) == 1,
        };
        return ginfo;
    }
}
