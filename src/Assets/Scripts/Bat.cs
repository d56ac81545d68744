/*
 * Makes an object circle its root transform on the XZ plane while flapping. Start captures the
 * root as the centre, detaches the bat and starts the wing coroutine. Each frame Update computes a
 * point on the circle around the centre's current position, eases the bat's facing toward it and
 * moves forward at a fixed speed, so the bat chases that moving point rather than sitting on it.
 * The coroutine swaps between folded and spread wing objects and their trails every interval.
 */
using UnityEngine;
using System.Collections;
	
[System.Serializable] public class Bat : MonoBehaviour {
	public float speed;
	public float rotationSpeed;
	public float waveSpeed;
	public GameObject wingsFolded;
	public GameObject wingsSpread;
	public ParticleSystem trailSpread;
	public ParticleSystem trailFolded;
	public float interval;
	public float offset;
	
	private Transform myTransform;
	private Transform player;
	private float radius;
	private Vector3 flightPath;
	private int toggle;
	private ParticleSystem.EmissionModule spreadEmission;
	private ParticleSystem.EmissionModule foldedEmission;
	
	public virtual void Start() {
		myTransform = (GetComponent(typeof(Transform)) as Transform);
		// The root must be read before unparenting below, after which the bat moves in world
		// space.
		player = myTransform.root;
		radius = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, 0).magnitude;
		myTransform.parent = null;
		
		spreadEmission = trailSpread.emission;
		foldedEmission = trailFolded.emission;
		
		StartCoroutine(MeshChanges());
	}
	
	public virtual void Update() {
		// The phase is shifted by offset times π seconds, so bats with different offsets sit at
		// different points of the same circle. With offset 0 at time 0, sin is 0 and cos is 1, so
		// the target is radius units along +z from the player.
		flightPath.x = Mathf.Sin((Time.time + offset * Mathf.PI) * waveSpeed) * radius + player.position.x;
		flightPath.z = Mathf.Cos((Time.time + offset * Mathf.PI) * waveSpeed) * radius + player.position.z;
		// Keeping the bat's own height makes LookRotation below turn it only horizontally.
		flightPath.y = myTransform.position.y;
		myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(flightPath - myTransform.position), rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * speed * Time.deltaTime;
	}
	
	public virtual IEnumerator MeshChanges() {
		while (gameObject != null) {
			yield return new WaitForSeconds(interval);
			
			// toggle starts at 0, so the first interval shows folded wings, and the two states
			// then alternate.
			if (toggle == 1) {
				toggle = 0;
				
				foldedEmission.enabled = false;
				wingsFolded.SetActive(false);
				
				spreadEmission.enabled = true;
				wingsSpread.SetActive(true);
			}
			else {
				toggle++;
				
				foldedEmission.enabled = true;
				wingsFolded.SetActive(true);
				
				spreadEmission.enabled = false;
				wingsSpread.SetActive(false);
			}
		}
	}
	
	public virtual void Main() {
	}
}
