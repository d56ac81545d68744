/*
 * Slams a hand onto the player and lifts it back. `FixedUpdate` lerps the hand between `start` and
 * `end` while `move` is set. `Slam` aligns the hand with the player in x and z, then drives it to
 * the player's position over `slamDuration`. It pauses, then drives it back over `upDuration`.
 * During the lift it swaps the palm object and pulse for the open one for three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Hand : MonoBehaviour {

  public GameObject palm;
  public ParticleSystem palm_Pulse;
  public GameObject open;
  public ParticleSystem open_Pulse;
  public float slamDuration;
  public float puaseDuration;
  public float upDuration;

  private Transform myTransform;
  private float timeStamp;
  private float duration;
  private Vector3 start;
  private Vector3 end;
  private bool move;

  public virtual void Start() {
    myTransform = (Transform) GetComponent(typeof(Transform));
  }

  public virtual void FixedUpdate() {
    if (move) {
      // `(timeStamp - Time.time)/duration` falls from 1 to 0, so `Lerp(end, start, t)` travels
      // from `start` to `end`. For example, 1 s into a 2 s slam, t is 0.5. After `timeStamp`, t
      // goes negative and `Lerp` clamps it to `end`.
      myTransform.position = Vector3.Lerp(end, start, (timeStamp - Time.time) / duration);
    }
  }

  public virtual IEnumerator Slam() {
    Transform player = GameObject.FindWithTag("Player").transform;
    Vector3 position = myTransform.position;
    position.x = player.position.x;
    myTransform.position = position;
    position = myTransform.position;
    position.z = player.position.z;
    myTransform.position = position;
    // `duration` and `timeStamp` are set before `move`, because `FixedUpdate` reads them as soon
    // as `move` is true.
    duration = slamDuration;
    timeStamp = Time.time + duration;
    var palmEmission = palm_Pulse.emission;
    palmEmission.enabled = true;
    start = myTransform.position;
    end = player.position;
    move = true;
    yield return new WaitForSeconds(slamDuration);
    move = false;
    yield return new WaitForSeconds(puaseDuration);
    duration = upDuration;
    timeStamp = Time.time + duration;
    // Swapping the ends makes the lift run from where the slam stopped back to the hand's pre-slam
    // position.
    end = start;
    start = myTransform.position;
    // `move` stays true from here on. Once `upDuration` passes, the clamped `Lerp` holds the hand
    // at its pre-slam position.
    move = true;
    yield return new WaitForSeconds(0.1F);
    palm.SetActive(false);
    palmEmission.enabled = false;
    open.SetActive(true);
    var openEmission = open_Pulse.emission;
    openEmission.enabled = true;
    // The open visual lasts 3 s counted from 0.1 s into the lift, whatever `upDuration` is.
    yield return new WaitForSeconds(3);
    open.SetActive(false);
    openEmission.enabled = false;
    palm.SetActive(true);
    palmEmission.enabled = true;
  }

  public virtual void Main() {
  }

}
