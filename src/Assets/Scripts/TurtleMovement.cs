/*
 * Swings the object's local yaw back and forth between -angle and +angle degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class TurtleMovement : MonoBehaviour
{
    public float speed;

    public float angle;

    private Transform myTransform;

    public TurtleMovement()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public virtual void Update()
    {
        // The period is 2π/speed seconds; with angle 20 the yaw ranges from -20 to 20, and only y
        // is overwritten while x and z are kept.
        float y = Mathf.Sin(Time.time * speed) * angle;
        Vector3 localEulerAngles = myTransform.localEulerAngles;
        localEulerAngles.y = y;
        myTransform.localEulerAngles = localEulerAngles;
    }

    public virtual void Main()
    {
    }
}
