/*
 * Scrolls the Renderer's main texture horizontally at scrollSpeed offset units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureOffset : MonoBehaviour
{
    public float scrollSpeed;

    public UnityEngine.Renderer rend;

    public TextureOffset()
    {
        // The 0.5 default applies only when no serialized value replaces it.
        this.scrollSpeed = 0.5f;
    }

    public virtual void Start()
    {
        rend = GetComponent<UnityEngine.Renderer>();
    }

    public virtual void FixedUpdate()
    {
        // The offset is computed from total time, not accumulated, so a change to scrollSpeed,
        // such as the one Spawner makes, shows as an immediate jump.
        float x = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(x, 0));
    }

    public virtual void Main()
    {
    }
}
