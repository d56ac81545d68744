/*
 * Destroys this object once it is far enough behind Controller.position along z.
 */
using System;
using UnityEngine;

[Serializable]
public class RecycleBlock : MonoBehaviour
{
    public int depth;

    private Transform myTransform;

    public RecycleBlock()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public virtual void FixedUpdate()
    {
        // With Controller.position 50 and depth 10, the object is destroyed once its z is 25 or
        // less.
        if (!(Controller.position - 15 - myTransform.position.z < depth))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
