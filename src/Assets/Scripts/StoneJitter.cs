/*
 * Shifts the object right by a random whole number of units, once, at start.
 */
using System;
using UnityEngine;

[Serializable]
public class StoneJitter : MonoBehaviour
{
    public StoneJitter()
    {
    }

    public virtual void Start()
    {
        // The int overload of Range gives 0, 1 or 2, so an x of 3 becomes 3, 4 or 5.
        float x = ((Transform)gameObject.GetComponent(typeof(Transform))).position.x + Mathf.Round(UnityEngine.Random.Range(0, 3));
        Vector3 position = ((Transform)gameObject.GetComponent(typeof(Transform))).position;
        position.x = x;
        ((Transform)gameObject.GetComponent(typeof(Transform))).position = position;
    }

    public virtual void Main()
    {
    }
}
