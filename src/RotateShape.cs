/*
 * Rotation easing shapes: linear at zero, then bounce, elastic, back and circ variants.
 */
using UnityEngine;

public enum RotateShape
{

    LinearTween = 0,

    InOutBounce = 1,

    OutBounce = 2,

    InBounce = 3,

    InOutElastic = 4,

    OutElastic = 5,

    InElastic = 6,

    InOutBack = 7,

    OutBack = 8,

    InBack = 9,

    InOutCirc = 10,

    OutCirc = 11,

    InCirc = 12,
};
