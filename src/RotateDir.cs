/*
 * Rotation direction as a sign: left is minus one, right is plus one.
 */
using UnityEngine;

public enum RotateDir
{

    left = -1,

    right = 1,
};
