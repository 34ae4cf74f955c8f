/*
 * Four spawner kinds, type1 through type4, numbered zero to three.
 */
using UnityEngine;

public enum SpawnerType
{
    type1,

    type2,

    type3,

    type4
};
