/*
 * Renders this camera's view as wireframe by turning GL.wireframe on just before the camera
 * renders and off right after.
 */
using System;
using UnityEngine;

[Serializable]
public class Wireframe : MonoBehaviour
{
    public Wireframe()
    {
    }

    public virtual void OnPreRender()
    {
        GL.wireframe = true;
    }

    public virtual void OnPostRender()
    {
        GL.wireframe = false;
    }

    public virtual void Main()
    {
    }
}
