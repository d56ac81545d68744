/*
 * Serializable enum with two spawn types, Log and Monster.
 */
using System;

[Serializable]
public enum SpawnType
{
    Log = 0,
    Monster = 1
}
