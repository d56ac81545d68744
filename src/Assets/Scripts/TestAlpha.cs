/*
 * Fades the material's _Alpha property in and out on a sine wave.
 */
using System;
using UnityEngine;

[Serializable]
public class TestAlpha : MonoBehaviour
{
    private UnityEngine.Renderer myRenderer;

    public TestAlpha()
    {
    }

    public virtual void Start()
    {
        myRenderer = (UnityEngine.Renderer)gameObject.GetComponent(typeof(UnityEngine.Renderer));
    }

    public virtual void FixedUpdate()
    {
        // Maps sine to [0,1] with a period of 2π seconds; using material gives this renderer its
        // own material copy.
        myRenderer.material.SetFloat("_Alpha", (Mathf.Sin(Time.time) + 1) * 0.5f);
    }

    public virtual void Main()
    {
    }
}
