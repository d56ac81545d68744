/*
 * Animator states UITransitions can cross-fade to; each value's name is the state name used.
 */
using System;

[Serializable]
public enum AnimationState
{
    Retry,
    Idle,
    Out,
    In
}
