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
    z = ((Transform) GetComponent(typeof(Transform))).position.z;
    yield return new WaitForSeconds(delay);
    StartCoroutine(Fire());
  }

  public virtual void FixedUpdate() {
    bool isFire = true;
    if (fire.emission.enabled == isFire) {
      myAudio.volume = Mathf.Lerp(myAudio.volume, 1, Time.deltaTime * 2);
    } else {
      myAudio.volume = Mathf.Lerp(myAudio.volume, 0, Time.deltaTime * 2);
    }
  }

  public virtual IEnumerator Fire() {
    while (gameObject) {
      yield return new WaitForSeconds(puaseDuration);
      if (Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
        var emission = lilFire.emission;
        emission.enabled = true;
      }

      yield return new WaitForSeconds(lilDuration);
      if (Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
        var emission1 = lilFire.emission;
        emission1.enabled = false;
        var emission2 = fire.emission;
        emission2.enabled = true;
      } else {
        var emission = lilFire.emission;
        emission.enabled = false;
      }

      yield return new WaitForSeconds(fireDuration);
      var emission3 = fire.emission;
      emission3.enabled = false;
    }
  }

  public virtual void Main() {
  }

}
