/*
 * Sets the attached Renderer's sorting layer to the name in layer once, at start.
 */
using System;
using UnityEngine;

[Serializable]
public class SortingLayer : MonoBehaviour
{
    public string layer;

    public SortingLayer()
    {
    }

    public virtual void Start()
    {
        GetComponent<UnityEngine.Renderer>().sortingLayerName = layer;
    }

    public virtual void Main()
    {
    }
}
