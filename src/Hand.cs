using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Hand : MonoBehaviour {

  public GameObject palm;
  public ParticleSystem palm_Pulse;
  public GameObject open;
  public ParticleSystem open_Pulse;
  public float slamDuration;
  public float puaseDuration;
  public float upDuration;

  private Transform myTransform;
  private float timeStamp;
  private float duration;
  private Vector3 start;
  private Vector3 end;
  private bool move;

  public virtual void Start() {
    myTransform = (Transform) GetComponent(typeof(Transform));
  }

  public virtual void FixedUpdate() {
    bool moveBool = true;
    if (move == moveBool) {
      myTransform.position = Vector3.Lerp(end, start, (timeStamp - Time.time) / duration);
    }
  }

  public virtual IEnumerator Slam() {
    Transform player = GameObject.FindWithTag("Player").transform;
    Vector3 position = myTransform.position;
    Vector3 position1 = myTransform.position;
    float x;
    position.x = x = player.position.x;
    position1 = position;
    myTransform.position = position1;
    float z;
    position = myTransform.position;
    position1 = myTransform.position;
    float z1;
    position1.z = z1 = player.position.z;
    position = position1;
    myTransform.position = position;
    duration = slamDuration;
    timeStamp = Time.time + duration;
    var emission1 = palm_Pulse.emission;
    emission1.enabled = true;
    start = myTransform.position;
    end = player.position;
    move = true;
    yield return new WaitForSeconds(slamDuration);
    move = false;
    yield return new WaitForSeconds(puaseDuration);
    duration = upDuration;
    timeStamp = Time.time + duration;
    end = start;
    start = myTransform.position;
    move = true;
    yield return new WaitForSeconds(0.1F);
    palm.SetActive(false);
    var emission2 = palm_Pulse.emission;
    emission2.enabled = false;
    open.SetActive(true);
    var emission = open_Pulse.emission;
    emission.enabled = true;
    yield return new WaitForSeconds(3);
    open.SetActive(false);
    var emission3 = open_Pulse.emission;
    emission3.enabled = false;
    palm.SetActive(true);
    var emission4 = palm_Pulse.emission;
    emission4.enabled = true;
  }

  public virtual void Main() {
  }

}
