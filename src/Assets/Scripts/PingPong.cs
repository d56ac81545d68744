/*
 * Moves the object smoothly back and forth between two points, setting either its world or its
 * local position every physics step.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PingPong : MonoBehaviour
{
    public float speed;

    public Vector3 startPosition;

    public Vector3 endPosition;

    public UnityEngine.Space space;

    private Transform myTransform;

    public PingPong()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public virtual void FixedUpdate()
    {
        // Maps sine from [-1,1] to [0,1], so one full round trip takes 2π/speed seconds; speed
        // 3.14 gives about 2 s, and at time 0 the object starts midway because sin(0) gives 0.5.
        float phase = (Mathf.Sin(Time.time * speed) + 1) * 0.5f;
        Vector3 position = Vector3.Lerp(startPosition, endPosition, phase);
        if (space == UnityEngine.Space.World)
        {
            myTransform.position = position;
        }
        else
        {
            // Any space other than World treats the two points as local to the parent.
            myTransform.localPosition = position;
        }
    }

    public virtual void Main()
    {
    }
}
