/*
 * Makes the camera follow the player along z at a trailing distance, with x clamped around the
 * camera's starting x. While the game runs, FixedUpdate catches up when the player pulls ahead or
 * goes off screen, and otherwise creeps forward at idleSpeed. Update detects the player dropping
 * below the bottom of the view, sets Controller.offScreen and starts the hand slam, and the slam
 * time then drives the camera's height through slamAnimation. Shake starts a noise offset that
 * fades over shakeDuration.
 */
using UnityEngine;
	
[System.Serializable] public class CameraMovement : MonoBehaviour {
	public float movementSpeed;
	public float idleSpeed;
	public float trailDistance;
	public MinMax xClamp;
	public float shakeMagnitude;
	public float shakeFrequency;
	public float shakeDuration;
	public Hand hand;
	public AnimationCurve slamAnimation;
	
	private Transform player;
	private Transform myTransform;
	private Vector3 targetPosition;
	private float offset;
	private Camera myCamera;
	private float timeStamp;
	private float slamStamp;
	private float startY;
	
	public virtual void Start() {
		myTransform = (GetComponent(typeof(Transform)) as Transform);
		startY = myTransform.position.y;
		myCamera = (GetComponent(typeof(Camera)) as Camera);
		offset = myTransform.position.x;
		targetPosition = myTransform.position;
		player = (GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform);
		
		// The limits become relative to the starting x, matching the player x plus offset target
		// below.
		xClamp.max += offset;
		xClamp.min += offset;
	}
	
	public virtual void FixedUpdate() {		
		if (!Master.gameOver && Master.start == true) {
			if ((player.position.z - myTransform.position.z) > (trailDistance + 1) || Controller.offScreen == true) {
				targetPosition.z = player.position.z - trailDistance;
				// The height follows the curve from the moment of the slam. Before any slam,
				// slamStamp is 0, so the curve is read at Time.time.
				targetPosition.y = startY + slamAnimation.Evaluate(Time.time - slamStamp);
			}
			else targetPosition.z += idleSpeed * Time.fixedDeltaTime;
			
			targetPosition.x = Mathf.Clamp(player.position.x + offset, xClamp.min, xClamp.max);
		}
		else if (player != null) {
			targetPosition.z = player.position.z - trailDistance;
			targetPosition.x = Mathf.Clamp(player.position.x + offset, xClamp.min, xClamp.max);
		}
		
		var noiseTime = Time.time * shakeFrequency;
		Vector2 shake = new Vector2(Mathf.PerlinNoise(noiseTime, 0) - 0.5f, Mathf.PerlinNoise(0, noiseTime) - 0.5f);
		// The Lerp factor falls from 1 just after Shake to 0 at the end, and Lerp clamps it, so
		// shake stays zero afterwards. For example, 0.25s into a 0.5s shake gives half magnitude.
		shake *= Mathf.Lerp(0, shakeMagnitude, (timeStamp - Time.time) / shakeDuration);
		
		myTransform.position = Vector3.Lerp(myTransform.position, targetPosition + (Vector3)shake, movementSpeed * Time.fixedDeltaTime);
	}
	
	public virtual void Update() {
		if (!Master.gameOver && Master.start == true && !Controller.offScreen) {
			var viewportY = myCamera.WorldToViewportPoint(player.position).y;
			// A viewport y of 0 or less means the player is at or below the bottom edge. Setting
			// offScreen makes this fire once.
			if (viewportY <= 0) {
				Controller.offScreen = true;
				
				StartCoroutine(hand.Slam());
				slamStamp = Time.time;
			}
		}
	}
	
	public virtual void Shake() {
		timeStamp = Time.time + shakeDuration;
	}
	
	public virtual void Main() {
	}
}
