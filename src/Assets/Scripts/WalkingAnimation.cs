/*
 * Runs a flip-book walk cycle for a moving obstacle: a coroutine swaps which child frame object is
 * active, at a rate tied to the Obstacle's speed, and plays the optional AudioSource on step
 * frames. The frames present choose the cycle. Without step02, idle alternates with a mirrored
 * step01; without idle, step01 and step02 alternate; with all three, a four-frame loop runs.
 * counter holds the position within the cycle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WalkingAnimation : MonoBehaviour
{
    public GameObject idle;

    public GameObject step01;

    public GameObject step02;

    public float speed;

    private Obstacle obstacle;

    private Transform myTransform;

    private int counter;

    private AudioSource myAudio;

    public WalkingAnimation()
    {
    }

    public virtual void Start()
    {
        // An Obstacle on the same object is required; its speed and boostSpeed set the frame rate.
        obstacle = (Obstacle)gameObject.GetComponent(typeof(Obstacle));
        myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
        // The AudioSource is optional; without one myAudio stays null and the steps are silent.
        if (gameObject.GetComponent(typeof(AudioSource)))
        {
            myAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        }
        StartCoroutine(this.Animate());
    }

    public virtual IEnumerator Animate()
    {
        // Each pass waits one frame time and then advances the cycle.
        while (gameObject != null)
        {
            float seconds;
            // Outside x from -5 to 5, the frame time uses boostSpeed instead of speed.
            if (!(myTransform.position.x < -5))
            {
                if (!(myTransform.position.x > 5))
                {
                    // Frame time shrinks as speed grows: obstacle.speed 2 and speed 1.5 give
                    // 1/(2*1.5), about 0.33 s per frame.
                    seconds = 1 / (obstacle.speed * speed);
                }
                else
                {
                    seconds = 1 / (obstacle.boostSpeed * speed);
                }
            }
            else
            {
                seconds = 1 / (obstacle.boostSpeed * speed);
            }
            yield return new WaitForSeconds(seconds);
            if (step02 == null)
            {
                // Two-frame cycle: counter 0 hides idle and shows step01 with a sound, and counter
                // 1 returns to idle.
                if (counter == 1)
                {
                    counter = 0;
                    idle.SetActive(true);
                    step01.SetActive(false);
                }
                else
                {
                    counter++;
                    idle.SetActive(false);
                    // Flips step01 horizontally each time it is shown, so each showing mirrors the
                    // previous one.
                    float flippedX = step01.transform.localScale.x * -1;
                    Vector3 localScale = step01.transform.localScale;
                    localScale.x = flippedX;
                    step01.transform.localScale = localScale;
                    step01.SetActive(true);
                    if (myAudio)
                    {
                        myAudio.Play();
                    }
                }
            }
            else if (idle == null)
            {
                // Two-frame cycle: counter 0 shows step01 and counter 1 shows step02, with a sound
                // on both.
                if (counter == 1)
                {
                    counter = 0;
                    step02.SetActive(true);
                    step01.SetActive(false);
                }
                else
                {
                    counter++;
                    step02.SetActive(false);
                    step01.SetActive(true);
                }
                if (myAudio)
                {
                    myAudio.Play();
                }
            }
            else if (counter == 3)
            {
                // Four-frame cycle over counter 0 to 3: step01, idle, step02, idle, with sounds on
                // the two step frames.
                counter = 0;
                idle.SetActive(true);
                step02.SetActive(false);
            }
            else if (counter == 2)
            {
                counter++;
                step02.SetActive(true);
                idle.SetActive(false);
                if (myAudio)
                {
                    myAudio.Play();
                }
            }
            else if (counter == 1)
            {
                counter++;
                idle.SetActive(true);
                step01.SetActive(false);
            }
            else
            {
                counter++;
                step01.SetActive(true);
                idle.SetActive(false);
                if (myAudio)
                {
                    myAudio.Play();
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
