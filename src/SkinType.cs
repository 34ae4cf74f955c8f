/*
 * Skin acquisition kinds, numbered from one: jewel, vedio and level.
 */
using UnityEngine;
public enum SkinType
{
    jewel = 1,
    vedio = 2,
    level = 3,
}
