/*
 * Road kinds: normal or bonus stage.
 */
using UnityEngine;

public enum RoadType
{

    normal,

    BonusStage,
};
