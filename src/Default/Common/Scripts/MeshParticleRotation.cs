using System;
using UnityEngine;

[System.Serializable]
public class MeshParticleRotation : MonoBehaviour {
	
	public bool rotation3D;
	public Vector3 preRotation;
	public Vector3 affectAxes;
	private ParticleSystem.MainModule ps;
	private Transform myTransform;
	
	public MeshParticleRotation() {
	}
	
	public void Start() {
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
		this.ps = ((ParticleSystem)base.GetComponent(typeof(ParticleSystem))).main;
	}
	
	public void Update() {
		if (this.rotation3D) {
			this.ps.startRotationX = 0.017453292f * this.myTransform.eulerAngles.x;
			this.ps.startRotationY = 0.017453292f * this.myTransform.eulerAngles.y;
			this.ps.startRotationZ = 0.017453292f * this.myTransform.eulerAngles.z;
		}
		else {
			this.ps.startRotation = 0.017453292f * this.myTransform.eulerAngles.y;
		}
	}
}
