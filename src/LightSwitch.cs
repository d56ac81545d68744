using System;
using UnityEngine;

[Serializable]
public class LightSwitch : MonoBehaviour {

  private float z;
  private Light l;

  public virtual void Start() {
    z = ((Transform) GetComponent(typeof(Transform))).position.z;
    l = (Light) GetComponent(typeof(Light));
  }

  public virtual void FixedUpdate() {
    if (l.enabled == false && Mathf.Abs(z - Controller.position) <= Master.leadDistance) {
      l.enabled = true;
    } else if (l.enabled == true && Mathf.Abs(z - Controller.position) > Master.leadDistance) {
      l.enabled = false;
    }
  }

  public virtual void Main() {
  }

}
