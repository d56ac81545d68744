/*
 * Plays a randomly chosen clip on the attached AudioSource at random intervals drawn from
 * randomAudioInterval.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomAudio : MonoBehaviour
{
    public AudioClip[] audioClips;

    public MinMax randomAudioInterval;

    private AudioSource myAudio;

    private float timeStamp;

    public RandomAudio()
    {
    }

    public virtual void Start()
    {
        // The first play also waits a random interval between min and max seconds.
        timeStamp = Time.time + UnityEngine.Random.Range(randomAudioInterval.min, randomAudioInterval.max);
        myAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
    }

    public virtual void Update()
    {
        // Without an AudioSource nothing ever plays; once the time is reached, a source that is
        // still playing delays the new clip to a later frame without resetting the timer.
        if (myAudio != null && !(timeStamp > Time.time))
        {
            if (!myAudio.isPlaying)
            {
                // audioClips must not be empty; the int Range excludes Length, so every index it
                // returns is valid.
                myAudio.clip = audioClips[UnityEngine.Random.Range(0, audioClips.Length)];
                myAudio.Play();
                timeStamp = Time.time + UnityEngine.Random.Range(randomAudioInterval.min, randomAudioInterval.max);
            }
        }
    }

    public virtual void Main()
    {
    }
}
