/*
 * Serializable enum naming position, rotation and scale transform parts.
 */
using System;

[Serializable]
public enum TransformType
{
    Position = 0,
    Rotation = 1,
    Scale = 2
}
