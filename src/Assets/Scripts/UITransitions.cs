/*
 * Plays UI animation sequences. Awake starts one Transition coroutine, which cross-fades each
 * listed animator to its state in turn and pauses for each pair's delay before the next.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class UITransitions : MonoBehaviour
{
    public bool autoStart;

    public int startTransition;

    public int retryTransition;

    public Transition[] transitions;

    /// <summary>
    /// Because it is static, it survives scene reloads, so only the first autoStart load in a run
    /// plays startTransition.
    /// </summary>
    [NonSerialized]
    public static bool firstRun = true;

    public UITransitions()
    {
    }

    public virtual void Awake()
    {
        if (autoStart && firstRun)
        {
            StartCoroutine(this.Transition(startTransition));
            firstRun = false;
        }
        else
        {
            // Also taken whenever autoStart is off.
            StartCoroutine(this.Transition(retryTransition));
        }
    }

    public virtual IEnumerator Transition(int t)
    {
        int length = transitions[t].animationPairs.Length;

        for (int i = 0; i < length; i++)
        {
            AnimationPair pair = transitions[t].animationPairs[i];
            string stateName = null;
            if (pair.state == AnimationState.Idle)
            {
                stateName = "Idle";
            }
            else if (pair.state == AnimationState.Out)
            {
                stateName = "Out";
            }
            else if (pair.state == AnimationState.In)
            {
                stateName = "In";
            }
            else
            {
                // Retry, or any other value, becomes the state name Retry.
                stateName = "Retry";
            }
            // A fade duration of zero switches state at once; the animator needs a state with this
            // exact name.
            pair.animator.CrossFade(stateName, 0);
            // The delay follows each step, including the last, before the coroutine moves on or
            // ends.
            yield return new WaitForSeconds(pair.delay);
        }
    }

    public virtual void Main()
    {
    }
}
