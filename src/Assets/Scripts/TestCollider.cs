/*
 * Prints the current time whenever this object's collider starts a collision; the other callbacks
 * are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class TestCollider : MonoBehaviour
{
    public TestCollider()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        print(Time.time);
    }

    public virtual void Main()
    {
    }
}
