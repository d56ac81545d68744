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

    public virtual void LateUpdate()
    {
        float z = -reference.eulerAngles.x;
        Vector3 eulerAngles = myTransform.eulerAngles;
        float z2;
        eulerAngles.z = z2 = z;
        Vector3 eulerAngles2;
        myTransform.eulerAngles = eulerAngles2 = eulerAngles;
    }

    public virtual void Main()
    {
    }
}
