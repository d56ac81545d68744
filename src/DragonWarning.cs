/*
 * Plays a timed warning: ActivateWarning turns on the flame, emits a burst, shows the eyes, plays
 * the attached AudioSource and aims the jaw open, then calls DeactivateWarning after
 * activeDuration to reverse it. FixedUpdate eases the jaw toward whichever target is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DragonWarning : MonoBehaviour {

  public GameObject eyes;
  public ParticleSystem flame;
  public ParticleSystem flameBurst;
  public int burstCount;
  public Transform jaw;
  public Vector3 closedPosition;
  public Vector3 openPosition;
  public float activeDuration;

  private Vector3 targetPosition;

  public virtual void Start() {
    targetPosition = closedPosition;
  }

  public virtual void FixedUpdate() {
    if (jaw.localPosition != targetPosition) {
      // Each step covers fixedDeltaTime × 10 of the remaining gap, so at 0.02 s the jaw moves 20%
      // closer per step and slows near the target.
      jaw.localPosition = Vector3.Lerp(jaw.localPosition, targetPosition, Time.fixedDeltaTime * 10);
    }
  }

  public virtual IEnumerator ActivateWarning() {
    var emission = flame.emission;
    emission.enabled = true;
    flameBurst.Emit(burstCount);
    eyes.SetActive(true);
    targetPosition = openPosition;
    ((AudioSource) GetComponent(typeof(AudioSource))).Play();
    yield return new WaitForSeconds(activeDuration);
    DeactivateWarning();
  }

  public virtual void DeactivateWarning() {
    var emission = flame.emission;
    emission.enabled = false;
    eyes.SetActive(false);
    targetPosition = closedPosition;
  }

  public virtual void Main() {
  }

}
