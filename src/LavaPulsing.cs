/*
 * Pulses its material's `_Illum` between `range.min` and `range.max` on a sine of game time, with
 * `inverse` reversing the phase.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaPulsing : MonoBehaviour {

  public MinMax range;
  public bool inverse;

  private Material myMaterial;

  public virtual void Start() {
    myMaterial = ((Renderer) GetComponent(typeof(Renderer))).material;
  }

  public virtual void FixedUpdate() {
    float value;
    if (!inverse) {
      // At `Time.time` π/2 this gives 1, so `_Illum` is `range.max`, or `range.min` when `inverse`
      // is set.
      value = (Mathf.Sin(Time.time) + 1) * 0.5F;
    } else {
      value = (Mathf.Sin(Time.time) + 1) * 0.5F;
      value = 1 - value;
    }

    value = Mathf.Lerp(range.min, range.max, value);
    myMaterial.SetFloat("_Illum", value);
  }

  public virtual void Main() {
  }

}
