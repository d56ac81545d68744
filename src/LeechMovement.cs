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
    extent = ((MeshFilter) mesh.gameObject.GetComponent(typeof(MeshFilter))).mesh.bounds.extents.z;
    Vector3 position = mesh.localPosition;
    float z;
    position.z = z = mesh.localPosition.z + extent;
    mesh.localPosition = position;
    extent *= 2f;
    extend = true;
  }

  public virtual void FixedUpdate() {
    bool isTrue = true;
    float value = (Mathf.Sin(Time.time * speed) + 1) * 0.5f;
    value = Mathf.Lerp(scaleRange.min, scaleRange.max, value);
    float x = extent * myTransform.localScale.z;
    float y;
    Vector3 position1;
    float z;
    Vector3 position2;
    float y1;
    Vector3 localScale;
    float z1;
    Vector3 localScale1;
    if (value <= myTransform.localScale.z && extend == isTrue) {
      extend = false;
      y = mesh.localPosition.z - extent;
      position1 = mesh.localPosition;
      position1.z = z = y;
      mesh.localPosition = position2 = position1;
      myTransform.position += myTransform.forward * x;
      myAudio.Play();
    } else if (value > myTransform.localScale.z && !extend) {
      extend = true;
      y = mesh.localPosition.z + extent;
      position1 = mesh.localPosition;
      position1.z = z = y;
      mesh.localPosition = position2 = position1;
      myTransform.position -= myTransform.forward * x;
      myAudio.Play();
    }

    y = value;
    localScale = myTransform.localScale;
    localScale.z = z1 = y;
    myTransform.localScale = localScale1 = localScale;
    if (xLimit < 0) if (myTransform.position.x <= xLimit) Destroy(gameObject);
    if (xLimit > 0) if (myTransform.position.x >= xLimit) Destroy(gameObject);
  }

  public virtual void Main() {
  }

}
