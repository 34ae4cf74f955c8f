/*
 * Effect kinds that PlaySoundByType maps to its die and open-box clips.
 */
using UnityEngine;
public enum SoundType
{
    die,
    openBox,
}
