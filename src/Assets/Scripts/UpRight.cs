/*
 * Each frame, sets this object's world z rotation to the negative of reference's world x rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class UpRight : MonoBehaviour
{
    public Transform reference;

    private Transform myTransform;

    public UpRight()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    /// <summary>
    /// LateUpdate reads reference after this frame's Update calls have moved it; Euler angles range
    /// over 0 to 360, so an x of 30 gives a z of -30, stored as 330.
    /// </summary>
    public virtual void LateUpdate()
    {
        float z = -reference.eulerAngles.x;
        Vector3 eulerAngles = myTransform.eulerAngles;
        eulerAngles.z = z;
        myTransform.eulerAngles = eulerAngles;
    }

    public virtual void Main()
    {
    }
}
