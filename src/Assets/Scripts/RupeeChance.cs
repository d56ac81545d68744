/*
 * A prefab with a relative weight for weighted random spawning.
 */
using System;
using UnityEngine;

[Serializable]
public class RupeeChance
{
    public GameObject rupee;

    public float chance;

    public RupeeChance()
    {
    }
}
