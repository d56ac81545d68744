/*
 * Selects which SpawnList category array a Spawner draws from.
 */
using System;

[Serializable]
public enum SpawnType
{
    Log,
    Monster
}
