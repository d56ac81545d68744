/*
 * Moves the object along its forward axis each physics step, at boostSpeed while x is at or beyond
 * ±5 and at speed otherwise. Once x passes xLimit in that limit's direction, the object is
 * destroyed. Before that, a child named Player is detached so it is not destroyed with its parent.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Obstacle : MonoBehaviour {
	
	public float speed;
	public float xLimit;
	public float boostSpeed;
	private Transform myTransform;
	
	public Obstacle() {
		this.speed = 3f;
	}
	
	public void Start() {
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
	}
	
	public void FixedUpdate() {
		if (this.myTransform.position.x >= 5 || this.myTransform.position.x <= -5) {
			this.myTransform.position = this.myTransform.position + this.myTransform.forward * this.boostSpeed * Time.fixedDeltaTime;
		}
		else {
			this.myTransform.position = this.myTransform.position + this.myTransform.forward * this.speed * Time.fixedDeltaTime;
		}
		// A zero xLimit matches neither branch, so the object is never destroyed here.
		if (this.xLimit < 0) {
			if (this.myTransform.position.x <= this.xLimit) {
				if (this.myTransform.FindChild("Player")) {
					this.myTransform.FindChild("Player").parent = null;
				}
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
		if (this.xLimit > 0) {
			if (this.myTransform.position.x >= this.xLimit) {
				if (this.myTransform.FindChild("Player")) {
					this.myTransform.FindChild("Player").parent = null;
				}
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}
}
