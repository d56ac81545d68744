/*
 * Turns this object's `Light` on while its z is within `Master.leadDistance` of
 * `Controller.position`, and off beyond it.
 */
using System;
using UnityEngine;

[Serializable]
public class LightSwitch : MonoBehaviour {

  private float z;
  private Light myLight;

  public virtual void Start() {
    z = ((Transform) GetComponent(typeof(Transform))).position.z;
    myLight = (Light) GetComponent(typeof(Light));
  }

  public virtual void FixedUpdate() {
    // Each branch checks the current state first, so `enabled` is written only when it changes.
    if (myLight.enabled == false && Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
      myLight.enabled = true;
    } else if (myLight.enabled == true && Mathf.Abs(z - Controller.position) > Master.leadDistance) {
      myLight.enabled = false;
    }
  }

  public virtual void Main() {
  }

}
