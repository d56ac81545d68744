/*
 * Serializable enum with four animation states, valued 0 to 3.
 */
using System;

[Serializable]
public enum AnimationState
{
    Idle = 0,
    Out = 1,
    In = 2,
    Retry = 3
}
