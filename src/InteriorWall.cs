/*
 * Fades a wall's tagged child renderers out when the player's z passes the wall's z, and back in
 * when the player returns. `FixedUpdate` starts a transition only when none is running, and
 * switches to the transparent material before a fade-out. `Update` writes the interpolated
 * `_Alpha` each frame and restores the opaque material once a fade-in ends. `endAlpha` doubles as
 * the wall's state.
 */
using System;
using UnityEngine;

[Serializable]
public class InteriorWall : MonoBehaviour {

  public float fadeDuration;
  public Material opaqueMaterial;
  public Material transparentMaterial;

  private Transform myTransform;
  private Transform player;
  private float timeStamp;
  private float startAlpha;
  private float endAlpha;
  private bool transitioning;
  private Renderer[] renderers;

  /// <summary>
  /// `endAlpha` starts at 1, so the first `FixedUpdate` treats the wall as opaque.
  /// </summary>
  public InteriorWall() {
    fadeDuration = 1F;
    endAlpha = 1F;
  }

  public virtual void Start() {
    myTransform = (Transform) GetComponent(typeof(Transform));
    player = GameObject.FindWithTag("Player").transform;
    UnityScript.Lang.Array fadable = new UnityScript.Lang.Array();
    Component[] childRenderers = GetComponentsInChildren(typeof(Renderer));
    for (int i = 0; i < childRenderers.Length; i++) {
      // Only renderers on objects tagged `Fadable` are collected. Other child renderers keep their
      // material and are never faded.
      if (childRenderers[i].gameObject.tag == "Fadable") {
        fadable.Add(childRenderers[i]);
      }
    }

    renderers = (Renderer[]) fadable.ToBuiltin(typeof(Renderer));
  }

  public virtual void FixedUpdate() {
    if (!transitioning) {
      if (endAlpha == 1) {
        if (player.position.z > myTransform.position.z) {
          startAlpha = 1;
          endAlpha = 0;
          // The material is switched before fading, so the `_Alpha` writes act on the transparent
          // material from the first frame.
          timeStamp = Time.time + fadeDuration;
          transitioning = true;
          MaterialChange(transparentMaterial);
          return;
        }
      }

      if (endAlpha == 0) {
        if (player.position.z <= myTransform.position.z) {
          startAlpha = 0;
          endAlpha = 1;
          timeStamp = Time.time + fadeDuration;
          transitioning = true;
        }
      }
    }
  }

  public virtual void Update() {
    if (transitioning) {
      for (int i = 0; i < renderers.Length; i++) {
        // `Lerp(endAlpha, startAlpha, t)`, with t falling from 1 to 0, moves alpha toward
        // `endAlpha`. For example, with `fadeDuration` 1, a fade-out 0.25 s in gives t 0.75 and
        // alpha 0.75.
        renderers[i].material.SetFloat("_Alpha", Mathf.Lerp(endAlpha, startAlpha, (timeStamp - Time.time) / fadeDuration));
      }

      // The write above runs once with a negative, clamped t, so alpha lands exactly on `endAlpha`
      // before `transitioning` is cleared.
      if (timeStamp < Time.time) {
        transitioning = false;
        if (endAlpha == 1) {
          // The opaque material returns only after a fade-in. After a fade-out, the transparent
          // material stays.
          MaterialChange(opaqueMaterial);
        }
      }
    }
  }

  public virtual void MaterialChange(Material m) {
    for (int r = 0; r < renderers.Length; r++) {
      renderers[r].material = m;
    }
  }

  public virtual void Main() {
  }

}
