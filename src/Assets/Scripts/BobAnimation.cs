/*
 * Dips the object below its starting height along a curve for duration seconds, beginning after
 * the delay given to the Animate coroutine.
 */
using UnityEngine;
using System.Collections;
	
[System.Serializable] public class BobAnimation : MonoBehaviour {
	public float duration;
	public AnimationCurve yAnimation;
	
	private Transform myTransform;
	private float timeStamp;
	private bool moving;
	private float startY;
	
	public BobAnimation() {
		duration = 0.5f;
	}
	
	public virtual void Start() {
		myTransform = (GetComponent(typeof(Transform)) as Transform);
		startY = myTransform.position.y;
	}
	
	public virtual void Update() {
		if (moving == true) {
			// timeStamp is the end time, so modifier rises from 0 to 1; with duration 0.5 and 0.25
			// seconds left it is 1 - 0.25 / 0.5 = 0.5.
			var modifier = 1 - (timeStamp - Time.time) / duration;
			var newY = startY - yAnimation.Evaluate(modifier);
			Vector3 target = myTransform.position;
			target.y = newY;
			
			myTransform.position = target;
			
			if (timeStamp <= Time.time) moving = false;
		}
	}
	
	public virtual IEnumerator Animate(float delay) {
		yield return new WaitForSeconds(delay);
		timeStamp = Time.time + duration;
		moving = true;
	}
	
	public virtual void Main() {
	}
}
