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
			this.mainModule.startRotationX = 0.017453292f * this.myTransform.eulerAngles.x;
			this.mainModule.startRotationY = 0.017453292f * this.myTransform.eulerAngles.y;
			this.mainModule.startRotationZ = 0.017453292f * this.myTransform.eulerAngles.z;
		}
		else {
			this.mainModule.startRotation = 0.017453292f * this.myTransform.eulerAngles.y;
		}
	}
}
