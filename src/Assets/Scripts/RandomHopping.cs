/*
 * Makes an object hop in place at random intervals, driving its world Y from the height curve and
 * its Y scale from the scale curve over each hop, and spinning it while active. Nothing moves
 * until Activate is called; Activate starts an immediate hop through Jump, and Deactivate freezes
 * the object where it is. timeStamp holds the next hop time while waiting and the hop's start time
 * while jumping.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RandomHopping : MonoBehaviour
{
    public MinMax intervalRange;

    public AnimationCurve height;

    public AnimationCurve scale;

    public float duration;

    public Vector3 rotationSpeed;

    public AudioClip[] hopClips;

    private Transform myTransform;

    private AudioSource myAudio;

    private float timeStamp;

    private bool jumping;

    private bool active;

    public RandomHopping()
    {
    }

    public virtual void Start()
    {
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
        myAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        timeStamp = Time.time + UnityEngine.Random.Range(intervalRange.min, intervalRange.max);
    }

    public virtual void Update()
    {
        if (active)
        {
            if (jumping)
            {
                // Both curves are sampled by seconds since the hop began, so 0.25 s into a 0.5 s
                // hop samples each curve at 0.25.
                float elapsed = Time.time - timeStamp;
                float newY = height.Evaluate(elapsed);
                Vector3 position = myTransform.position;
                position.y = newY;
                myTransform.position = position;
                float newScaleY = scale.Evaluate(elapsed);
                Vector3 localScale = myTransform.localScale;
                localScale.y = newScaleY;
                myTransform.localScale = localScale;
                // After duration seconds the last sampled values stay applied and the next hop is
                // scheduled from now.
                if (timeStamp + duration <= Time.time)
                {
                    jumping = false;
                    timeStamp = Time.time + UnityEngine.Random.Range(intervalRange.min, intervalRange.max);
                }
            }
            else if (!(timeStamp > Time.time))
            {
                // timeStamp keeps the scheduled time, so the hop's elapsed time counts from that
                // moment.
                jumping = true;
                // Unlike Jump, a scheduled hop skips its sound if the source is still busy.
                if (!myAudio.isPlaying)
                {
                    myAudio.clip = hopClips[UnityEngine.Random.Range(0, hopClips.Length)];
                    myAudio.Play();
                }
            }
            // Rotation turns about the local axes at rotationSpeed degrees per second, during hops
            // and waits alike.
            myTransform.rotation = myTransform.rotation * Quaternion.Euler(rotationSpeed * Time.deltaTime);
        }
    }

    public virtual void Jump()
    {
        jumping = true;
        // Restarts the hop clock, so the curves begin again at zero even mid-hop.
        timeStamp = Time.time;
        // Needs an AudioSource and a non-empty hopClips; the clip is restarted even if one is
        // playing.
        myAudio.clip = hopClips[UnityEngine.Random.Range(0, hopClips.Length)];
        myAudio.Play();
    }

    public virtual void Activate()
    {
        active = true;
        Jump();
    }

    public virtual void Deactivate()
    {
        // Update then does nothing, so position, scale and rotation keep their current values.
        active = false;
    }

    public virtual void Main()
    {
    }
}
