/*
 * The side a Spawner spawns from; Random decides once per spawner.
 */
using System;

[Serializable]
public enum SpawnDirection
{
    Left,
    Right,
    Random
}
