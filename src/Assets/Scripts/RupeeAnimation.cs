/*
 * Flight data for one fountain rupee: start and end are offsets from center, and timeStamp is the
 * time the flight ends.
 */
using System;
using UnityEngine;

[Serializable]
public class RupeeAnimation
{
    public Transform rupee;

    public Vector3 start;

    public Vector3 end;

    public Vector3 center;

    public float timeStamp;

    public RupeeAnimation(Transform r, Vector3 s, Vector3 e, Vector3 c, float t)
    {
        rupee = r;
        start = s;
        end = e;
        center = c;
        timeStamp = t;
    }
}
