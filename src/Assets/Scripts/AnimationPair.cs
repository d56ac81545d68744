/*
 * One UITransitions step: an animator, its target state, and seconds to wait afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationPair
{
    public Animator animator;

    public AnimationState state;

    public float delay;

    public AnimationPair()
    {
    }
}
