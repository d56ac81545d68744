/*
 * Raises the child bars along a curve once, when the player enters the trigger or Open is called,
 * playing its sound, then disables itself after one second.
 */
using UnityEngine;
 
[System.Serializable] public class ArchDoor : MonoBehaviour {
	public float endHeight;
	public AnimationCurve yAnimation;
	
	private float timeStamp;
	private bool open;
	private Transform door;
	
	public virtual void Start() {
		door = transform.Find("ArchDoor_Bars");
	}
	
	public virtual void FixedUpdate() {
		if (open == true) {
			// The curve is sampled by seconds since opening and scaled by endHeight, and the
			// result is set as a world y position, not an offset.
			var newY = yAnimation.Evaluate(Time.time - timeStamp) * endHeight;
			Vector3 target = door.position;
			target.y = newY;
			
			door.position = target;
			
			if (Time.time - timeStamp >= 1) enabled = false;
		}
	}
	
	public virtual void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.tag == "Player" && !open) {
			open = true;
			timeStamp = Time.time;
			
			(GetComponent(typeof(AudioSource)) as AudioSource).Play();
		}
	}
	
	public virtual void Open() {
		if (!open) {
			open = true;
			timeStamp = Time.time;
			
			(GetComponent(typeof(AudioSource)) as AudioSource).Play();
		}
	}
	
	public virtual void OpenImmediately() {
		open = true;
	}
	
	public virtual void Main() {
	}
}
