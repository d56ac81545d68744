/*
 * Serializable enum with three coordinate spaces, valued 0 to 2.
 */
using System;

[Serializable]
public enum Space
{
    World = 0,
    Local = 1,
    Parent = 2
}
