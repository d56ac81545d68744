/*
 * Serializable enum with three spawn directions, valued 0 to 2.
 */
using System;

[Serializable]
public enum SpawnDirection
{
    Random = 0,
    Left = 1,
    Right = 2
}
