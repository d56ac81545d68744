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
        float x = ((Transform)gameObject.GetComponent(typeof(Transform))).position.x + Mathf.Round((float)UnityEngine.Random.Range(0, 3));
        Vector3 position = ((Transform)gameObject.GetComponent(typeof(Transform))).position;
        float x2;
        position.x = x2 = x;
        Vector3 position2;
        ((Transform)gameObject.GetComponent(typeof(Transform))).position = position2 = position;
    }

    public virtual void Main()
    {
    }
}
