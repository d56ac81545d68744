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
        bool flag = true;
        if (active == flag)
        {
            if (jumping == flag)
            {
                float num = Time.time - timeStamp;
                float num2 = height.Evaluate(num);
                Vector3 vector = myTransform.position;
                float y;
                vector.y = y = num2;
                Vector3 position;
                myTransform.position = position = vector;
                float num3 = scale.Evaluate(num);
                Vector3 localScale = myTransform.localScale;
                float y2;
                localScale.y = y2 = num3;
                Vector3 localScale2;
                myTransform.localScale = localScale2 = localScale;
                if (timeStamp + duration <= Time.time)
                {
                    jumping = false;
                    timeStamp = Time.time + UnityEngine.Random.Range(intervalRange.min, intervalRange.max);
                }
            }
            else if (!(timeStamp > Time.time))
            {
                jumping = true;
                if (!myAudio.isPlaying)
                {
                    myAudio.clip = hopClips[UnityEngine.Random.Range(0, hopClips.Length)];
                    myAudio.Play();
                }
            }
            myTransform.rotation = myTransform.rotation * Quaternion.Euler(rotationSpeed * Time.deltaTime);
        }
    }

    public virtual void Jump()
    {
        jumping = true;
        timeStamp = Time.time;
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
        active = false;
    }

    public virtual void Main()
    {
    }
}
