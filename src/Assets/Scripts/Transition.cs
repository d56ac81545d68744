/*
 * A named, ordered list of AnimationPair steps played by UITransitions.
 */
using System;

[Serializable]
public class Transition
{
    public string name;

    public AnimationPair[] animationPairs;

    public Transition()
    {
    }
}
