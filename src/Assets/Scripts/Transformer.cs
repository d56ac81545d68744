/*
 * Applies a constant per-second change to the object's position, rotation or scale every physics
 * step, in the frame chosen by space.
 */
using System;
using UnityEngine;

[Serializable]
public class Transformer : MonoBehaviour
{
    public TransformType transformType;

    public Space space;

    public Vector3 change;

    private Transform myTransform;

    public Transformer()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public virtual void FixedUpdate()
    {
        if (transformType == TransformType.Position)
        {
            if (space == Space.World)
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so change is per second;
                // with a 0.02 s step and change 1, each step moves 0.02 units.
                myTransform.position = myTransform.position + change * Time.deltaTime;
            }
            else if (space == Space.Parent)
            {
                // Parent moves along the parent's axes through localPosition.
                myTransform.localPosition = myTransform.localPosition + change * Time.deltaTime;
            }
            else
            {
                // Other space values move along the object's own axes.
                myTransform.position = myTransform.position + myTransform.TransformDirection(change * Time.deltaTime);
            }
        }
        else if (transformType == TransformType.Rotation)
        {
            if (space == Space.World)
            {
                // World pre-multiplies, turning about world axes; Parent below post-multiplies,
                // turning about the object's own axes; other space values leave rotation
                // unchanged.
                myTransform.rotation = Quaternion.Euler(change * Time.deltaTime) * myTransform.rotation;
            }
            else if (space == Space.Parent)
            {
                myTransform.localRotation = myTransform.localRotation * Quaternion.Euler(change * Time.deltaTime);
            }
        }
        else if (transformType == TransformType.Scale)
        {
            // Scale ignores space, and change is added to localScale.
            myTransform.localScale = myTransform.localScale + change * Time.deltaTime;
        }
    }

    public virtual void Main()
    {
    }
}
