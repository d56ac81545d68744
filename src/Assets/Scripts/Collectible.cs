/*
 * A pickup that, on the player's first trigger entry, adds value to the saved Rupees count and
 * Master.rupeesGathered, hides rupeeChild, emits particles and plays a random clip. It destroys
 * itself once it is Master.leadDistance or more behind Controller.position.
 */
using UnityEngine;
	
[System.Serializable] public class Collectible : MonoBehaviour {
	public int value;
	public GameObject rupeeChild;
	public ParticleSystem collectEffect;
	public Animator myAnimator;
	public AudioClip[] clips;
	
	private bool collected;
	private float z;
	
	public Collectible() {
		value = 1;
	}
	
	public virtual void Start() {
		z = (GetComponent(typeof(Transform)) as Transform).position.z;
	}
	
	public virtual void FixedUpdate() {
		if ((z - Controller.position) <= -Master.leadDistance) Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider collider) {
		if (!collected && collider.gameObject.tag == "Player") {
			// The saved total is capped at 99999999 and never drops below zero.
			PlayerPrefs.SetInt("Rupees", Mathf.Clamp(PlayerPrefs.GetInt("Rupees") + value, 0, 99999999));
			Master.rupeesGathered += value;
			rupeeChild.SetActive(false);
			collectEffect.Emit(30);
			myAnimator.CrossFade("RupeeCollection", 0);
			
			AudioSource source = (GetComponent(typeof(AudioSource)) as AudioSource);
			source.clip = clips[Random.Range(0, clips.Length)];
			source.Play();
			
			collected = true;
		}
	}
	
	public virtual void Main() {
	}
}
