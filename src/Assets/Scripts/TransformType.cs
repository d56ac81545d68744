/*
 * What Transformer changes each step: position, rotation or scale.
 */
using System;

[Serializable]
public enum TransformType
{
    Position,
    Rotation,
    Scale
}
