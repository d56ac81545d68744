/*
 * Swings an object's rotation back and forth between two Euler angles on a sine wave, only while
 * it is within Master.leadDistance of Controller.position along z. If an AudioSource is present,
 * it is played after audioDelay each time the swing reverses.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Oscillate : MonoBehaviour {
	
	public float speed;
	public float offset;
	public Space space;
	public Vector3 startAngle;
	public Vector3 endAngle;
	public float audioDelay;
	private Transform myTransform;
	private AudioSource myAudio;
	private float last;
	private int direction;
	
	public Oscillate() {
		this.direction = 1;
	}
	
	public void Start() {
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
		if (base.GetComponent(typeof(AudioSource))) {
			this.myAudio = (AudioSource)base.GetComponent(typeof(AudioSource));
			// Starts last at the current phase, so the first comparison in FixedUpdate is against
			// a real value.
			this.last = (Mathf.Sin((Time.time + this.offset) * this.speed) + 1) * 0.5f;
		}
	}
	
	public void FixedUpdate() {
		if (Mathf.Abs(this.myTransform.position.z - Controller.position) <= Master.leadDistance) {
			// Maps the sine into 0..1. One full period, 2π/speed seconds, holds two reversals and
			// so two sounds.
			float phase = (Mathf.Sin((Time.time + this.offset) * this.speed) + 1) * 0.5f;
			Quaternion rotation = Quaternion.Lerp(Quaternion.Euler(this.startAngle), Quaternion.Euler(this.endAngle), phase);
			if (this.space == Space.World) {
				this.myTransform.rotation = rotation;
			}
			else {
				this.myTransform.localRotation = rotation;
			}
			if (this.myAudio) {
				if (this.direction > 0 && phase - this.last < 0) {
					this.direction = -1;
					this.StartCoroutine(this.DelayedAudio(this.audioDelay));
				}
				else {
					if (this.direction < 0 && phase - this.last > 0) {
						this.direction = 1;
						this.StartCoroutine(this.DelayedAudio(this.audioDelay));
					}
				}
				this.last = phase;
			}
		}
	}
	
	public IEnumerator DelayedAudio(float t) {
		yield return new WaitForSeconds(t);
		this.myAudio.Play();
	}
}
