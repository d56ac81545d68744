/*
 * Counts a tutorial as passed once the player moves beyond this object along z, adding one to the
 * saved Tutorials counter.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
    private Transform player;

    private Transform myTransform;

    private bool completed;

    public Tutorial()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
        // Requires an object tagged Player to exist when Start runs.
        player = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
    }

    public virtual void FixedUpdate()
    {
        if (!completed)
        {
            // The player must be strictly past, so an equal z does not count; completed keeps the
            // counter from rising again afterwards.
            if (!(player.position.z <= myTransform.position.z))
            {
                PlayerPrefs.SetInt("Tutorials", PlayerPrefs.GetInt("Tutorials") + 1);
                completed = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
