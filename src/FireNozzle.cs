/*
 * Runs a repeating flame cycle: pause, small flame, full flame, off. Flames are lit only while the
 * nozzle's z is within `Master.leadDistance` of `Controller.position`. `Start` caches the audio
 * source and z, waits `delay`, then starts the `Fire` loop. `FixedUpdate` eases the volume toward
 * 1 or 0, following the main fire's emission state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FireNozzle : MonoBehaviour {

  public ParticleSystem fire;
  public ParticleSystem lilFire;
  public float puaseDuration;
  public float lilDuration;
  public float fireDuration;
  public float delay;

  private AudioSource myAudio;
  private float z;

  public virtual IEnumerator Start() {
    myAudio = (AudioSource) GetComponent(typeof(AudioSource));
    // The distance checks in `Fire` use this cached z, so moving the nozzle along z later does not
    // affect them.
    z = ((Transform) GetComponent(typeof(Transform))).position.z;
    yield return new WaitForSeconds(delay);
    StartCoroutine(Fire());
  }

  public virtual void FixedUpdate() {
    if (fire.emission.enabled) {
      // Each step closes a `Time.deltaTime*2` share of the gap to the target, so the fade eases in
      // rather than taking a fixed time.
      myAudio.volume = Mathf.Lerp(myAudio.volume, 1, Time.deltaTime * 2);
    } else {
      myAudio.volume = Mathf.Lerp(myAudio.volume, 0, Time.deltaTime * 2);
    }
  }

  public virtual IEnumerator Fire() {
    // `EmissionModule` is a struct handle. Setting `enabled` on these copies still changes the
    // particle systems.
    var lilEmission = lilFire.emission;
    var fireEmission = fire.emission;
    while (gameObject) {
      yield return new WaitForSeconds(puaseDuration);
      if (Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
        lilEmission.enabled = true;
      }

      yield return new WaitForSeconds(lilDuration);
      // Distance is checked again here. If the player left range during the small-flame phase, the
      // small flame goes out and no full flame follows.
      if (Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
        lilEmission.enabled = false;
        fireEmission.enabled = true;
      } else {
        lilEmission.enabled = false;
      }

      yield return new WaitForSeconds(fireDuration);
      fireEmission.enabled = false;
    }
  }

  public virtual void Main() {
  }

}
