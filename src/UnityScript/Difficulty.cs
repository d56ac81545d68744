/*
 * Serializable enum with three difficulty levels, valued 0 to 2.
 */
using System;

[Serializable]
public enum Difficulty
{
    Easy = 0,
    Medium = 1,
    Hard = 2
}
