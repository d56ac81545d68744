/*
 * Crawls the object forward by stretching and shrinking its z scale on a sine wave. At each turn
 * it moves the pivot so one end of the mesh stays fixed. It plays a sound at each turn and
 * destroys the object once x passes `xLimit`.
 */
using System;
using UnityEngine;

[Serializable]
public class LeechMovement : MonoBehaviour {

  public MinMax scaleRange;
  public float speed;
  public float xLimit;
  public Transform mesh;

  private Transform myTransform;
  private float extent;
  private bool extend;
  private AudioSource myAudio;

  public LeechMovement() {
    speed = 3F;
  }

  public virtual void Start() {
    myTransform = (Transform) GetComponent(typeof(Transform));
    myAudio = (AudioSource) GetComponent(typeof(AudioSource));
    // This is half the mesh depth along z. Shifting the mesh by it puts one end on the pivot, so z
    // scaling stretches it from that end.
    extent = ((MeshFilter) mesh.gameObject.GetComponent(typeof(MeshFilter))).mesh.bounds.extents.z;
    Vector3 position = mesh.localPosition;
    position.z = mesh.localPosition.z + extent;
    mesh.localPosition = position;
    // From here on, `extent` is the full mesh depth, used to move the mesh from one side of the
    // pivot to the other.
    extent *= 2f;
    extend = true;
  }

  public virtual void FixedUpdate() {
    float value = (Mathf.Sin(Time.time * speed) + 1) * 0.5f;
    value = Mathf.Lerp(scaleRange.min, scaleRange.max, value);
    float length = extent * myTransform.localScale.z;
    // When the sine turns to shrink, the mesh flips behind the pivot and the pivot jumps forward
    // by the current length, so the front end stays put while the back is drawn in. The opposite
    // turn keeps the back end fixed while the front grows.
    if (value <= myTransform.localScale.z && extend) {
      extend = false;
      Vector3 position = mesh.localPosition;
      position.z = mesh.localPosition.z - extent;
      mesh.localPosition = position;
      myTransform.position += myTransform.forward * length;
      myAudio.Play();
    } else if (value > myTransform.localScale.z && !extend) {
      extend = true;
      Vector3 position = mesh.localPosition;
      position.z = mesh.localPosition.z + extent;
      mesh.localPosition = position;
      myTransform.position -= myTransform.forward * length;
      myAudio.Play();
    }

    Vector3 localScale = myTransform.localScale;
    localScale.z = value;
    myTransform.localScale = localScale;
    // An `xLimit` of 0 skips both checks. Its sign picks which edge ends the object.
    if (xLimit < 0) if (myTransform.position.x <= xLimit) Destroy(gameObject);
    if (xLimit > 0) if (myTransform.position.x >= xLimit) Destroy(gameObject);
  }

  public virtual void Main() {
  }

}
