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

  public InteriorWall() {
    fadeDuration = 1F;
    endAlpha = 1F;
  }

  public virtual void Start() {
    myTransform = (Transform) GetComponent(typeof(Transform));
    player = GameObject.FindWithTag("Player").transform;
    UnityScript.Lang.Array rLst = new UnityScript.Lang.Array();
    Component[] renderer = GetComponentsInChildren(typeof(Renderer));
    Renderer rTemp;
    int _last0 = renderer.Length;
    for (int i = 0; i < _last0; i++) {
      if (((Renderer) renderer[i]).gameObject.tag == "Fadable") {
        rLst.Add((Renderer) renderer[i]);
      }
    }

    renderers = (Renderer[]) rLst.ToBuiltin(typeof(Renderer));
  }

  public virtual void FixedUpdate() {
    if (!transitioning) {
      if (endAlpha == 1) {
        if (player.position.z > myTransform.position.z) {
          startAlpha = 1;
          endAlpha = 0;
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
    bool trans = true;
    if (transitioning == trans) {
      for (int i = 0; i < renderers.Length; i++) {
        renderers[i].material.SetFloat("_Alpha", Mathf.Lerp(endAlpha, startAlpha, (timeStamp - Time.time) / fadeDuration));
      }

      if (timeStamp < Time.time) {
        transitioning = false;
        if (endAlpha == 1) {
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
