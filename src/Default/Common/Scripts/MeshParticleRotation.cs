/*
 * Each frame copies this object's Euler angles, converted from degrees to radians, into the
 * particle system's start rotation, so new mesh particles face the way the object faces. With
 * rotation3D off, only the y angle is used, as the single start rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MeshParticleRotation : MonoBehaviour {
	
	public bool rotation3D;
	public Vector3 preRotation;
	public Vector3 affectAxes;
	private ParticleSystem.MainModule mainModule;
	private Transform myTransform;
	
	public MeshParticleRotation() {
	}
	
	public void Start() {
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
		this.mainModule = ((ParticleSystem)base.GetComponent(typeof(ParticleSystem))).main;
	}
	
	public void Update() {
		if (this.rotation3D) {
			this.mainModule.startRotationX = Mathf.Deg2Rad * this.myTransform.eulerAngles.x;
			this.mainModule.startRotationY = Mathf.Deg2Rad * this.myTransform.eulerAngles.y;
			this.mainModule.startRotationZ = Mathf.Deg2Rad * this.myTransform.eulerAngles.z;
		}
		else {
			this.mainModule.startRotation = Mathf.Deg2Rad * this.myTransform.eulerAngles.y;
		}
	}
}
