/*
 * Moves a player one grid cell per hop on a Unity rigidbody and handles its deaths and revival.
 * Update turns a key release or touch swipe into a one-unit step, or buffers one step while a hop
 * is still running. Jump raycasts the target cell to cancel the hop, land on road or grass (which
 * moves the respawn point), or defer to a platform check, and then builds an arc. FixedUpdate
 * plays the arc and, on landing over a river, either parents the player to a log or lily pad or
 * kills it. targetPosition is in world space when the player has no parent and in the platform's
 * local space when it has one; collision callbacks and Revive switch Master.gameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Controller : MonoBehaviour {

	public float moveDuration = 0.5f;

	public float jumpArc = 1f;

	public float scaleSpeed = 20;

	/// <summary>
	/// Fraction of screen width; Start turns it into deadArea in pixels, and a swipe no longer than
	/// that counts as a tap, which moves the player forward.
	/// </summary>
	public float deadSpace;

	public MeshRenderer mesh;

	public Character[] characters;

	public Effect lavaDeath;

	public Effect fireDeath;

	public Effect pendulumDeath;

	public Effect smashDeath;

	public Effect spirit;

	public Effect revive_soul;

	public Effect revive_energy;

	public Material invincibleMaterial;

	public AudioClip[] hopClips;

	public Text deathBy;

	Rigidbody myRigidbody;

	Transform myTransform;

	Vector3 targetPosition;

	Vector3 lastPosition;

	Vector3 targetScale;

	Quaternion targetRotation;

	Quaternion lastRotation;

	/// <summary>
	/// Time at which the current hop ends; Update also uses it to decide when a new hop may start.
	/// </summary>
	float timeStamp;

	/// <summary>
	/// center, start and end describe the hop arc: start and end are offsets from a lowered center,
	/// so Slerp between them bends the path upward.
	/// </summary>
	Vector3 center;

	Vector3 start;

	Vector3 end;

	bool moving;

	/// <summary>
	/// Set by Jump when the landing cell must be checked on arrival (river, or a log or lily pad
	/// the player is not yet riding).
	/// </summary>
	bool platformCheck;

	AudioSource myAudio;


	Vector2 startTouch;

	Vector2 endTouch;

	Vector2 stored_startTouch;

	Vector2 stored_endTouch;

	Vector3 storedMove;

	Quaternion storedRotation;

	/// <summary>
	/// storedInfo, storedMove and storedRotation hold one step entered during a hop; a later
	/// release overwrites an earlier one.
	/// </summary>
	bool storedInfo;

	/// <summary>
	/// Last road or grass cell reached; Revive puts the player back here.
	/// </summary>
	Vector3 spawnPoint;

	float deadArea;

	GameObject constantEffect;

	ParticleSystem movementEffect;

	ParticleSystem groundEffect;

	int groundEmitCount;

	bool reviving;

	public static bool offScreen;

	/// <summary>
	/// World z of the player, written every FixedUpdate even after game over, for other scripts to
	/// read.
	/// </summary>
	public static float position;

	void Start(){

		myRigidbody = GetComponent(typeof(Rigidbody)) as Rigidbody;

		myTransform = GetComponent(typeof(Transform)) as Transform;

		targetPosition = myTransform.position;

		targetRotation = myTransform.rotation;

		targetScale = myTransform.localScale;

		offScreen = false;

		if(GetComponent(typeof(AudioSource)))
			myAudio = GetComponent(typeof(AudioSource)) as AudioSource;

		deadArea = Screen.width * deadSpace;

	}

	/// <summary>
	/// progress runs 0 to 1 over the whole hop and turnProgress runs 0 to 1 over its first half.
	/// For example, with moveDuration 0.5 and a hop ending at t=10.5: at t=10.25 progress is 0.5
	/// and turnProgress is 1, so the turn finishes halfway through the hop. Both Lerp and Slerp
	/// clamp t, so values past 1 hold the end pose.
	/// </summary>
	void FixedUpdate(){

		if(!Master.gameOver){

			float progress = 1 - (timeStamp - Time.time) / moveDuration;

			float turnProgress = 1 - (timeStamp - (moveDuration * 0.5f) - Time.time ) / (moveDuration * 0.5f);

			myTransform.rotation = Quaternion.Lerp(lastRotation, targetRotation, turnProgress);

			myTransform.localScale = Vector3.Lerp(myTransform.localScale, targetScale, Time.fixedDeltaTime * scaleSpeed);

			if(moving == true){

				// The arc is applied in local space when parented, because start and end were then
				// built from local positions.
				if(myTransform.parent == null)
				{
					myTransform.position = Vector3.Slerp(start, end, progress);
					myTransform.position = myTransform.position + center;
				}
				else
				{
					myTransform.localPosition = Vector3.Slerp(start, end, progress);
					myTransform.localPosition = myTransform.localPosition + center;
				}


				// Hop finished: clear moving, stop the trail, and resolve what is under the
				// landing cell.
				if(timeStamp <= Time.time){


					moving = false;

					if(movementEffect)
					{
						var emitter = movementEffect.emission;

						emitter.enabled = false;
					}

					//River
					if(platformCheck == true)
					{
						platformCheck = false;



						RaycastHit hit = new RaycastHit();

						Vector3 rayOrigin = targetPosition + (Vector3.up * 3);

						if(myTransform.parent)
							rayOrigin = myTransform.parent.TransformPoint(rayOrigin);



						// Box cast from 3 units above the target, down 10 units, against layer
						// mask 256 (layer 8 only). Any hit that is neither a log nor a lily pad
						// means death by lava.
						if(Physics.BoxCast(rayOrigin, new Vector3(0.4f, 0.25f, 0.25f), Vector3.down, out hit, Quaternion.identity, 10 ,256))
						{
							if(hit.collider.gameObject.tag == "Log")
							{

								if(hit.collider.GetComponent(typeof(BobAnimation))) 
									StartCoroutine( (hit.collider.GetComponent(typeof(BobAnimation)) as BobAnimation ).Animate(0));

								Transform pTransform = hit.collider.GetComponent(typeof(Transform)) as Transform;

								myTransform.parent = pTransform;

								// Snap onto the log at local z of -0.5 or 0.5. For example, z 0.3
								// gives ceil 1 - 0.5 = 0.5, and z -1.2 gives floor -2 + 0.5 =
								// -1.5, which is clamped to -0.5.
								Vector3 localPosition = pTransform.InverseTransformPoint(targetPosition);

								if(localPosition.z >= 0)
									localPosition.z = Mathf.Ceil(localPosition.z) - 0.5f;
								else
									localPosition.z = Mathf.Floor(localPosition.z) + 0.5f;

								localPosition.z = Mathf.Clamp(localPosition.z, -0.5f, 0.5f);



								localPosition.y = 0.2f;

								// Now a local position; the easing block below pulls the player to
								// it, so the player rides along with the log.
								targetPosition = localPosition;
							}
							else if(hit.collider.gameObject.tag == "Lilly")
							{
								if(hit.collider.GetComponent(typeof(BobAnimation))) 
									StartCoroutine( (hit.collider.GetComponent(typeof(BobAnimation)) as BobAnimation ).Animate(0));

								myTransform.parent = hit.collider.GetComponent(typeof(Transform)) as Transform;

								// A lily pad has one spot, its center, just above its pivot.
								targetPosition = new Vector3(0, 0.1f, 0);
							}
							else
							{
								deathBy.text = "Death By Lava";
								Master.gameOver = true;

								spirit.effect.Emit(1);

								(spirit.effect.GetComponent(typeof(AudioSource)) as AudioSource).Play();

								lavaDeath.effect.Emit(30);
								(GetComponent(typeof(Collider)) as Collider).enabled = false;

								// Sink the player straight down: only Y may move, with gravity and
								// a -6 vertical speed. FreezeRigidbody stops the fall after one
								// second.
								myRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
								myRigidbody.useGravity = true;

								myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -6, myRigidbody.velocity.z);



								Master.deaths += 1;

								if(myAudio != null)
								{
									myAudio.clip = lavaDeath.clip;
									myAudio.volume = lavaDeath.volume;
									myAudio.Play();
								}

								StartCoroutine(FreezeRigidbody(1));
							}
						}
					}
					else
					{
						// Landing puff only on solid ground; a platform landing takes the other
						// branch.
						if(!myTransform.parent && groundEffect)
							groundEffect.Emit(groundEmitCount);
					}
				}				

			}



			// Between hops, and while not sinking, the player eases toward targetPosition at 15 ×
			// fixedDeltaTime per step. This settles the end of the arc, the snap onto a log, and a
			// cancelled hop. When parented it works in local space, so the player follows the
			// platform.
			if(!moving && !myRigidbody.useGravity){



				myRigidbody.velocity = Vector3.zero;

				if(myTransform.parent == null) myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, Time.fixedDeltaTime * 15);
				else
					myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, targetPosition, Time.fixedDeltaTime * 15);

			}


		}

		position = myTransform.position.z;

	}

	void Update(){

		// A platform can carry a riding player past the ±4.5 column limit that Jump enforces,
		// which ends the game.
		if(!Master.gameOver)
			if(myTransform.parent != null)
				if(myTransform.position.x > 4.5F || myTransform.position.x < -4.5F)
				{

					Master.gameOver = true;
					deathBy.text = "Death By Lava Flow";
				}

		// A new hop starts only once the last one has finished (moving cleared in FixedUpdate)
		// within 0.1 s of timeStamp. Otherwise, input during a hop is buffered by StoredMovement.
		if(timeStamp - Time.time <= 0.1f && !Master.gameOver && Master.start && !moving && !offScreen){

			if(storedInfo)
			{
				storedInfo = false;

				// Jump builds the arc from lastPosition, so it must be reset to the current target
				// before a buffered step is replayed.
				lastPosition = targetPosition;

				lastRotation = myTransform.rotation;

				targetScale = Vector3.one;

				targetRotation = storedRotation;

				Jump(storedMove);
			}
			else
			{
				// Squash the player while a key is held; Movement restores the scale on release.
				if(Input.GetButton("Vertical") || Input.GetButton("Horizontal"))
					if(targetScale != new Vector3(1, 0.7F, 1))
						targetScale = new Vector3(1, 0.7F, 1);

				Movement();
			}
		}
		else if(!Master.gameOver && Master.start && !offScreen)StoredMovement();

		// distanceTraveled rises by at most one per frame until it matches floor(z), so it only
		// counts the farthest row reached.
		if(!(Mathf.Floor(myTransform.position.z)<=Master.distanceTraveled))
			Master.distanceTraveled++;

	}
	
	/// <summary>
	/// Ends the lava sink after t seconds by turning gravity off and zeroing vertical speed.
	/// </summary>
	IEnumerator FreezeRigidbody(float t)
	{
		yield return new WaitForSeconds(t);

		myRigidbody.useGravity = false;
		myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, 0, myRigidbody.velocity.z);
	}

	void OnCollisionEnter(Collision collision){

		// Default module so the variable is assigned; it is only touched when movementEffect
		// exists.
		ParticleSystem.EmissionModule emitter = new ParticleSystem.EmissionModule();

		if(movementEffect)
			emitter= movementEffect.emission;

		// Each branch checks gameOver first, so once the enemy branch has run, the pendulum branch
		// is skipped for the same collision.
		if(!Master.gameOver)
			if(collision.gameObject.tag == "Enemy")
			{
				if(movementEffect)
					emitter.enabled = false;

				// The constant effect is hidden only when it has a parent.
				if(constantEffect)
					if((constantEffect.GetComponent(typeof(Transform)) as Transform).parent)
						constantEffect.SetActive(false);

				moving = false;

				Master.gameOver = true;
				// The enemy must carry an Alias component; its text names the death.
				deathBy.text = "Death By " + (collision.gameObject.GetComponent( typeof(Alias)) as Alias).alias;

				(Camera.main.GetComponent( typeof(CameraMovement)) as CameraMovement).Shake();

				spirit.effect.Emit(1);

				(spirit.effect.GetComponent(typeof(AudioSource)) as AudioSource).Play();

				smashDeath.effect.Emit(20);
				(GetComponent(typeof(Collider)) as Collider).enabled = false;

				myRigidbody.velocity = Vector3.zero;

				myRigidbody.isKinematic = true;

				// Squash flat and drop to the ground height of the target cell so the player looks
				// crushed in place.
				myTransform.localScale = new Vector3(1.5f, 0.01f, 1.5f);

				Vector3 groundPosition = myTransform.position;

				groundPosition.y = targetPosition.y;

				myTransform.position = groundPosition;

				myTransform.rotation = targetRotation;

				Master.deaths += 1;

				if(myAudio != null)
				{
					myAudio.clip = smashDeath.clip;
					myAudio.volume = smashDeath.volume;
					myAudio.Play();
				}
			}

		if(!Master.gameOver)
			if(collision.gameObject.tag == "Pendulum")
			{
				spirit.effect.Emit(1);

				(spirit.effect.GetComponent(typeof(AudioSource)) as AudioSource).Play();

				if(movementEffect)
					emitter.enabled = false;

				if(constantEffect)
					if((constantEffect.GetComponent(typeof(Transform)) as Transform).parent)
						constantEffect.SetActive(false);

				moving = false;

				Master.gameOver = true;
				deathBy.text = "Death By Pendulum";

				(Camera.main.GetComponent( typeof(CameraMovement)) as CameraMovement).Shake();
				(GetComponent(typeof(Collider)) as Collider).enabled = false;

				myRigidbody.velocity = Vector3.zero;

				myRigidbody.isKinematic = true;

				// Hide the mesh; the particle burst stands in for the player.
				mesh.enabled = false;

				pendulumDeath.effect.Emit(30);

				Master.deaths += 1;

				if(myAudio != null)
				{
					myAudio.clip = pendulumDeath.clip;
					myAudio.volume = pendulumDeath.volume;
					myAudio.Play();
				}
			}
	}



	void OnParticleCollision(GameObject other){

		if(other.tag == "Fire")
		{
			spirit.effect.Emit(1);

			(spirit.effect.GetComponent(typeof(AudioSource)) as AudioSource).Play();

			if(movementEffect)
			{
				var emitter= movementEffect.emission;
				emitter.enabled = false;
			}

			if(constantEffect)
				if((constantEffect.GetComponent(typeof(Transform)) as Transform).parent)
					constantEffect.SetActive(false);

			moving = false;

			Master.gameOver = true;
			deathBy.text = "Death By Fire";

			(Camera.main.GetComponent( typeof(CameraMovement)) as CameraMovement).Shake();
			(GetComponent(typeof(Collider)) as Collider).enabled = false;

			myRigidbody.velocity = Vector3.zero;

			myRigidbody.isKinematic = true;

			mesh.enabled = false;

			fireDeath.effect.Emit(30);

			Master.deaths += 1;

			if(myAudio != null)
			{
				myAudio.clip = fireDeath.clip;
				myAudio.volume = fireDeath.volume;
				myAudio.Play();
			}

		}
	}

	/// <summary>
	/// The reviving flag makes a second call while one is running do nothing. The sequence is: hide
	/// the player and return it to spawnPoint, wait 1 s for the energy burst, wait 0.5 s, restart
	/// play, then stay uncollidable with invincibleMaterial for 2 s.
	/// </summary>
	public IEnumerator Revive(){

		if(!reviving)
		{
			reviving = true;

			storedInfo = false;

			myRigidbody.useGravity = false;

			myRigidbody.velocity = Vector3.zero;

			mesh.enabled = false;

			myTransform.localScale = Vector3.one;

			targetScale = Vector3.one;

			// Drop any platform parent, because spawnPoint is a world position.
			myTransform.parent = null;

			(GetComponent(typeof(Collider)) as Collider).enabled = false;

			if(myAudio != null)
			{
				myAudio.clip = revive_soul.clip;
				myAudio.volume = revive_soul.volume;
				myAudio.Play();
			}

			// Take back the rows lost by returning to spawn. For example, distance 20, z 18 and
			// spawn z 15 give 20 - 3 = 17.
			Master.distanceTraveled = (int)(Master.distanceTraveled - (myTransform.position.z - spawnPoint.z));

			myTransform.position = spawnPoint;

			targetPosition = spawnPoint;

			revive_soul.effect.Emit(1);

			yield return new WaitForSeconds(1);

			revive_energy.effect.Emit(30);

			if(myAudio != null)
			{
				myAudio.clip = revive_energy.clip;
				myAudio.volume = revive_energy.volume;
				myAudio.Play();
			}

			yield return new WaitForSeconds(0.5f);

			RaycastHit hit = new RaycastHit();

			// Layer mask 1 means layer 0 only; an enemy standing on the spawn cell is destroyed.
			if(Physics.Raycast(spawnPoint + Vector3.up*5, Vector3.down, out hit, 10, 1))
				if(hit.collider.gameObject.tag == "Enemy")Destroy(hit.collider.gameObject);

			Material originalMaterial = mesh.material;

			mesh.material = invincibleMaterial;

			if(myAudio != null)
				myAudio.volume = 0.2F;

			myRigidbody.isKinematic = false;

			mesh.enabled = true;

			Master.gameOver = false;

			offScreen = false;

			Master.transition = 0;

			// Each revive takes 10 from the stored Rupees count.
			PlayerPrefs.SetInt("Rupees", PlayerPrefs.GetInt("Rupees") - 10);

			yield return new WaitForSeconds(2);

			(GetComponent(typeof(Collider)) as Collider).enabled = true;

			mesh.material = originalMaterial;

			reviving = false;
		}
	}

	/// <summary>
	/// Sets targetPosition, timeStamp and the arc for one step. It may cancel the hop by restoring
	/// targetPosition to lastPosition and clearing moving, and it may unparent the player.
	/// </summary>
	void Jump(Vector3 move){

		// Turn the world step into the parent's frame, so it adds correctly to a local
		// targetPosition.
		if(myTransform.parent)
			move = myTransform.parent.InverseTransformDirection(move);

		targetPosition += move;

		timeStamp = moveDuration + Time.time;

		moving = true;

		RaycastHit hit = new RaycastHit();

		Vector3 rayOrigin = targetPosition + (Vector3.up * 3);

		if(myTransform.parent)
			rayOrigin = myTransform.parent.TransformPoint(rayOrigin);

		// Probe the target cell from 3 units up, 10 down, on layer mask 256.
		if(Physics.Raycast(rayOrigin, Vector3.down, out hit, 10, 256) && moving == true){

			//Obstacle Detection for platform
			if(myTransform.parent && hit.collider.gameObject.tag != "Log" && hit.collider.gameObject.tag != "Lilly" && hit.collider.gameObject.tag != "Obstacle")
			{
				Vector3 global = myTransform.parent.TransformPoint(targetPosition);

				global = new Vector3(Mathf.Round(global.x), targetPosition.y, Mathf.Round(global.z));

				Physics.Raycast((global + Vector3.up*5), Vector3.down, out hit, 10, 256);

				if(hit.collider.gameObject.tag != "Obstacle")
				{
					lastPosition = myTransform.parent.TransformPoint(lastPosition);

					targetPosition = global;

					if(hit.collider.gameObject.tag == "Road" || hit.collider.gameObject.tag == "Grass") spawnPoint = global;

					myTransform.parent = null;
				}
				else
				{
					moving = false;
					targetPosition = lastPosition;
				}

			}

			// hit may now be the second ray's result. An obstacle, or a target outside x ±4.5,
			// cancels the hop, and FixedUpdate eases back to lastPosition.
			if(hit.collider.gameObject.tag == "Obstacle" || targetPosition.x > 4.5F || targetPosition.x < -4.5F)
			{
				moving = false;
				targetPosition = lastPosition;
			}
			else if(hit.collider.gameObject.tag == "River" )
			{
				platformCheck = true;
			}
			else if(hit.collider.gameObject.tag == "Road")//Road//Grass
			{
				// Road and grass set their own standing heights and become the new respawn point.
				targetPosition.y = -0.1f;
				spawnPoint = targetPosition;
			}
			else if(hit.collider.gameObject.tag == "Grass")//Road//Grass
			{
				targetPosition.y = 0;
				spawnPoint = targetPosition;
			}
			else if(hit.collider.gameObject.tag == "Log" || hit.collider.gameObject.tag == "Lilly")
			{	
				// Jumping onto a platform from the ground, or from another platform, is settled on
				// landing. Leaving the current platform converts both ends to world space first,
				// so the arc is not carried by the old parent. A hop along the same platform just
				// plays its bob animation.
				if(!myTransform.parent)
					platformCheck = true;
				else
				if(myTransform.parent.gameObject != hit.collider.gameObject)
				{
					platformCheck = true;

					lastPosition = myTransform.parent.TransformPoint(lastPosition);
					targetPosition = myTransform.parent.TransformPoint(targetPosition);
					myTransform.parent = null;
				}
				else
						StartCoroutine((hit.collider.GetComponent(typeof(BobAnimation)) as BobAnimation).Animate(moveDuration));
			}
		}




		// Example: lastPosition (0,0,0), target (0,0,1), jumpArc 1. This gives center (0,-1,0.5),
		// start (0,1,-0.5) and end (0,1,0.5). Halfway, Slerp gives (0,1.118,0), so the apex is at
		// y ≈ 0.118.
		center = (lastPosition + targetPosition) * 0.5f;

		center -= new Vector3(0, jumpArc, 0);

		start = lastPosition - center;

		end = targetPosition - center;


		// Hop sound and trail only when the hop was not cancelled. Random.Range with ints excludes
		// its upper bound, so any clip can be chosen.
		if(moving == true && myAudio != null)
		{
			if(movementEffect)
			{
				var emitter= movementEffect.emission;
				emitter.enabled = true;
			}


			myAudio.clip = hopClips[Random.Range(0, hopClips.Length)];
			myAudio.Play();

		}
	}

	/// <summary>
	/// i must be a valid index into characters. The old constant effect is deactivated; the
	/// movement and ground effects are replaced by the new character's, or left null.
	/// groundEmitCount is only updated when the character has a ground effect.
	/// </summary>
	public void SwitchCharacter(int i){

		mesh.material = characters[i].material;

		(GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = characters[i].mesh ;

		if(constantEffect)
		{
			constantEffect.SetActive(false);
			constantEffect = null;
		}

		if(characters[i].constantEffect){

			constantEffect = characters[i].constantEffect;
			constantEffect.SetActive(true);
		}

		if(movementEffect)
			movementEffect = null;

		if(characters[i].movementEffect) movementEffect = characters[i].movementEffect;


		if(groundEffect)
			groundEffect = null;

		if(characters[i].groundEffect)
		{
			groundEffect = characters[i].groundEffect;
			groundEmitCount = characters[i].groundEmitCount;
		}
	}


	/// <summary>
	/// Keyboard steps fire on button release. Vertical is checked before horizontal, and forward
	/// and back moves round x to a whole column first, which removes drift from riding a platform.
	/// </summary>
	void Movement(){

		Vector3 move = new Vector3();

		//Keyboard Controls
		if(Input.GetButtonUp("Vertical") || Input.GetButtonUp("Horizontal")){

			lastPosition = targetPosition;

			lastRotation = myTransform.rotation;

			targetScale = Vector3.one;


			if(Input.GetAxis("Vertical") > 0){

				move.z += 1;
				targetRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
				targetPosition.x = Mathf.Round(targetPosition.x);

			}else if(Input.GetAxis("Vertical") < 0){

				move.z -= 1;
				targetRotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
				targetPosition.x = Mathf.Round(targetPosition.x);

			}else if(Input.GetAxis("Horizontal") > 0){

				move.x += 1;
				targetRotation = Quaternion.LookRotation(Vector3.right, Vector3.up);

			}else{

				move.x -= 1;
				targetRotation = Quaternion.LookRotation(Vector3.left, Vector3.up);
			}
			Jump(move);
		}
		//Touch Input
		if(Input.touches.Length > 0)
		{	
			Touch touch = Input.GetTouch(0);
			// Squash when a touch begins; its start point is kept for the swipe.
			if(touch.phase == TouchPhase.Began){

				startTouch = touch.position;

				targetScale = new Vector3(1, 0.7F, 1);

			}else

			if(touch.phase == TouchPhase.Ended){

				lastPosition = targetPosition;

				lastRotation = myTransform.rotation;

				endTouch = touch.position;

				// Swipe direction from the normalized drag, with the y test first. For example, a
				// drag of (30,40) gives (0.6,0.8), which is forward; (40,30) gives (0.8,0.6),
				// which fails the forward test and is right.
				Vector2 normal_direcion = (endTouch - startTouch).normalized;

				targetScale = Vector3.one;


				if((endTouch - startTouch).magnitude <= deadArea){

					//																								Forward
					move.z += 1;
					targetRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
					targetPosition.x = Mathf.Round(targetPosition.x);

				}else if(normal_direcion.y > 0.5F && normal_direcion.x <= normal_direcion.y){

					//																								Forward
					move.z += 1;
					targetRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
					targetPosition.x = Mathf.Round(targetPosition.x);

				}else if(normal_direcion.y < -0.5F  && normal_direcion.x >= normal_direcion.y){

					//																								Backwards
					move.z -= 1;
					targetRotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
					targetPosition.x = Mathf.Round(targetPosition.x);

				}else if(normal_direcion.x < -0.5F  && normal_direcion.y > normal_direcion.x){

					//																								Left
					move.x -= 1;
					targetRotation = Quaternion.LookRotation(Vector3.left, Vector3.up);

				}else if(normal_direcion.x > 0.5F  && normal_direcion.y < normal_direcion.x){

					//																								Right
					move.x += 1;
					targetRotation = Quaternion.LookRotation(Vector3.right, Vector3.up);

				}
				Jump(move);
			}
		}
	}

	/// <summary>
	/// Same key and swipe mapping as Movement, but it only records the step for Update to replay.
	/// There is no x rounding or squash here, and a drag within deadArea is stored as forward.
	/// </summary>
	void StoredMovement(){
		if(Input.GetButtonUp("Vertical") || Input.GetButtonUp("Horizontal")){
		
			storedInfo = true;

			storedMove = Vector3.zero;


			if(Input.GetAxis("Vertical") > 0){
				
				storedMove.z += 1;
				storedRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
				
			}else if(Input.GetAxis("Vertical") < 0){
				
				storedMove.z -= 1;
				storedRotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
				
			}else if(Input.GetAxis("Horizontal") > 0){
				
				storedMove.x += 1;
				storedRotation = Quaternion.LookRotation(Vector3.right, Vector3.up);
				
			}else{
				
				storedMove.x -= 1;
				storedRotation = Quaternion.LookRotation(Vector3.left, Vector3.up);
			}

		}
		if(Input.touches.Length > 0)
		{	
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began){
				
				stored_startTouch = touch.position;
				
			}else if( touch.phase == TouchPhase.Ended){


				storedInfo = true;

				storedMove = Vector3.zero;

				stored_endTouch = touch.position;

				Vector2 normal_direcion = (stored_endTouch - stored_startTouch).normalized;
				
				if((stored_endTouch - stored_startTouch).magnitude <= deadArea){
					
					//																								Forward
					storedMove.z += 1;
					storedRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
					
				}else if(normal_direcion.y > 0.5F && normal_direcion.x <= normal_direcion.y){

					//																								Forward
					storedMove.z += 1;
					storedRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
					
				}else if(normal_direcion.y < -0.5F && normal_direcion.x >= normal_direcion.y){
					
					//																								Backwards
					storedMove.z -= 1;
					storedRotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
					
				}else if(normal_direcion.x < -0.5F && normal_direcion.y > normal_direcion.x){
					
					//																								Left
					storedMove.x -= 1;
					storedRotation = Quaternion.LookRotation(Vector3.left, Vector3.up);
					
				}else if(normal_direcion.x > 0.5F && normal_direcion.y < normal_direcion.x){
					
					//																								Right
					storedMove.x += 1;
					storedRotation = Quaternion.LookRotation(Vector3.right, Vector3.up);

				}
			}
		}
	}
}
