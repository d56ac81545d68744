/*
 * Each physics step, moves this object to the target's z while keeping its own x and y.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MatchZ : MonoBehaviour {
	
	public Transform target;
	private Transform myTransform;
	
	public MatchZ() {
	}
	
	public void Start() {
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
	}
	
	public void FixedUpdate() {
		float targetZ = this.target.position.z;
		// Transform.position returns a struct copy, so the edited value must be assigned back.
		Vector3 position = this.myTransform.position;
		position.z = targetZ;
		this.myTransform.position = position;
	}
}
