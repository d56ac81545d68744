/*
 * Controls a chest enemy that lies dormant until the player comes near, then hops one grid cell at
 * a time after them. While dormant, FixedUpdate checks the wake conditions and shakes the chest
 * during wake-up. While following, it alternates between playing back a jump and waiting
 * jumpInterval before NextMove picks the next cell. NextMove picks the free neighbouring cell
 * nearest the player and passes it to Jump, which stores the arc for FixedUpdate. Hits from
 * enemies, pendulums or fire particles call Die, which hides the chest and drops a rupee.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Mimic_Chest : MonoBehaviour {
	
	public float jumpArc;
	public float moveDuration;
	public float jumpInterval;
	public Transform top;
	public AnimationCurve topAnimation;
	public Transform eye;
	public float shakeFrequency;
	public float shakeMagnitude;
	public float wakeDistance;
	public float chaseDistance;
	public MeshRenderer bottomMesh;
	public ParticleSystem deathEffect;
	public GameObject rupee;
	public AudioClip activationClip;
	public AudioClip moveClip;
	private Transform myTransform;
	private AudioSource myAudio;
	private bool moving;
	private bool following;
	private Transform target;
	private Vector3 nextPosition;
	private Vector3 lastPosition;
	private Quaternion nextRotation;
	private Quaternion lastRotation;
	/// <summary>
	/// While moving, this is the time the current jump ends. Between jumps, it is the earliest time
	/// for the next NextMove.
	/// </summary>
	private float timeStamp;
	private Vector3 center;
	private Vector3 start;
	private Vector3 end;
	private float eyeTarget;
	private float shakeStamp;
	private bool dead;
	
	public Mimic_Chest() {
		this.jumpArc = 0.2f;
		this.moveDuration = 0.5f;
		this.jumpInterval = 1f;
	}
	
	public void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(base.transform.position, this.wakeDistance);
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(base.transform.position, this.chaseDistance);
	}
	
	public void Start() {
		this.myAudio = (AudioSource)base.GetComponent(typeof(AudioSource));
		this.myTransform = (Transform)base.GetComponent(typeof(Transform));
		this.nextPosition = this.myTransform.position;
		this.lastPosition = this.nextPosition;
		this.nextRotation = this.myTransform.rotation;
		this.target = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		((Rigidbody)base.GetComponent(typeof(Rigidbody))).WakeUp();
	}
	
	public void FixedUpdate() {
		if (!this.dead) {
			if (this.following) {
				if (this.moving) {
					// Both values run from 0 to 1 as time nears timeStamp. turnProgress uses half
					// the duration, so with moveDuration 0.5 it reaches 1 at the jump's midpoint.
					// The turn therefore ends in the first half, because Quaternion.Lerp clamps t.
					float progress = 1 - (this.timeStamp - Time.time) / this.moveDuration;
					float turnProgress = 1 - (this.timeStamp - this.moveDuration * 0.5f - Time.time) / (this.moveDuration * 0.5f);
					// Slerping the offsets around a pivot jumpArc below the midpoint gives an
					// upward arc. For a jump from (0,0,0) to (0,0,1) with jumpArc 0.2, both
					// offsets are about 0.539 long, so halfway the chest is at about 0.539 - 0.2 =
					// 0.339 up.
					this.myTransform.position = Vector3.Slerp(this.start, this.end, progress);
					this.myTransform.position = this.myTransform.position + this.center;
					this.myTransform.rotation = Quaternion.Lerp(this.lastRotation, this.nextRotation, turnProgress);
					float topHeight = this.topAnimation.Evaluate(progress);
					Vector3 topPosition = this.top.localPosition;
					topPosition.y = topHeight;
					this.top.localPosition = topPosition;
					// The jump is over, so start the wait before the next move and play the move
					// sound. The first move after waking swaps the activation clip for moveClip.
					if (this.timeStamp <= Time.time) {
						this.moving = false;
						this.timeStamp = Time.time + this.jumpInterval;
						if (this.myAudio != null) {
							if (this.myAudio.clip == this.activationClip) {
								this.myAudio.clip = this.moveClip;
							}
							this.myAudio.Play();
						}
					}
				}
				else {
					if (this.timeStamp <= Time.time) {
						this.NextMove();
					}
				}
			}
			else {
				RaycastHit groundHit = default(RaycastHit);
				// Finds what the player stands on by casting a ray 10 units long from 5 units
				// above them against layer mask 256. Waking needs a Road or Grass tag there.
				Physics.Raycast(this.target.position + Vector3.up * 5, Vector3.down, out groundHit, 10, 256);
				if (this.shakeStamp >= Time.time) {
					float noiseTime = Time.time * this.shakeFrequency;
					Vector3 shake = new Vector3(Mathf.PerlinNoise(noiseTime, 0) - 0.5f, 0, Mathf.PerlinNoise(0, noiseTime) - 0.5f);
					shake *= Mathf.Lerp(0, this.shakeMagnitude, (this.shakeStamp - Time.time) / 0.7f);
					this.myTransform.position = Vector3.Lerp(this.myTransform.position, this.myTransform.position + shake, Time.fixedDeltaTime * 10);
				}
				else {
					// The chest wakes only when the player is within wakeDistance, standing on
					// Road or Grass, and the game is not over.
					if (Vector3.Distance(this.target.position, this.myTransform.position) <= this.wakeDistance && (groundHit.collider.tag == "Road" || groundHit.collider.tag == "Grass") && !Master.gameOver) {
						this.StartCoroutine(this.ActivateMimic());
					}
				}
				// The eye's y scale eases toward eyeTarget, which is 0.5 after waking and 0 after
				// deactivating. It is updated only in this branch, while not following.
				float eyeHeight = Mathf.Lerp(this.eye.localScale.y, this.eyeTarget, Time.fixedDeltaTime * 3);
				Vector3 eyeScale = this.eye.localScale;
				eyeScale.y = eyeHeight;
				this.eye.localScale = eyeScale;
			}
		}
		else {
			if (this.following) {
				this.DeactivateMimic();
			}
		}
	}
	
	public IEnumerator ActivateMimic() {
		this.shakeStamp = Time.time + 0.71f;
		this.eyeTarget = 0.5f;
		if (this.myAudio != null) {
			this.myAudio.clip = this.activationClip;
			this.myAudio.Play();
		}
		yield return new WaitForSeconds(0.71f);
		this.myTransform.position = this.nextPosition;
		this.following = true;
	}
	
	public void DeactivateMimic() {
		this.following = false;
		this.eyeTarget = 0;
	}
	
	public void NextMove() {
		// If the chest stands exactly on the player, no move is made and timeStamp stays in the
		// past, so NextMove is tried again on the next step.
		if (this.target.position != this.myTransform.position) {
			UnityScript.Lang.Array directions = new UnityScript.Lang.Array(new int[] {
				0, 
				1, 
				2, 
				3
			});
			Vector3[] positions = new Vector3[] {
				this.myTransform.position + Vector3.forward, 
				this.myTransform.position - Vector3.forward, 
				this.myTransform.position + Vector3.right, 
				this.myTransform.position - Vector3.right
			};
			Quaternion[] rotations = new Quaternion[] {
				Quaternion.Euler(Vector3.zero), 
				Quaternion.Euler(new Vector3(0, 180, 0)), 
				Quaternion.Euler(new Vector3(0, 90, 0)), 
				Quaternion.Euler(new Vector3(0, -90, 0))
			};
			RaycastHit[] hits = new RaycastHit[] {
				default(RaycastHit), 
				default(RaycastHit), 
				default(RaycastHit), 
				default(RaycastHit)
			};
			Physics.Raycast(positions[0] + Vector3.up * 3, Vector3.down, out hits[0], 10, 256);
			Physics.Raycast(positions[1] + Vector3.up * 3, Vector3.down, out hits[1], 10, 256);
			Physics.Raycast(positions[2] + Vector3.up * 3, Vector3.down, out hits[2], 10, 256);
			Physics.Raycast(positions[3] + Vector3.up * 3, Vector3.down, out hits[3], 10, 256);
			int fallback = default(int);
			int index;
			// Walks backwards so RemoveAt does not skip entries. A direction is dropped if its
			// ground is not Road or Grass, if it leaves x -4.5 to 4.5, or if it leads back to the
			// previous cell. That last case is kept as fallback.
			for (index = directions.length - 1; index >= 0; index--) {
				if (hits[RuntimeServices.UnboxInt32(directions[index])].collider.tag != "Road" && hits[RuntimeServices.UnboxInt32(directions[index])].collider.tag != "Grass" || positions[RuntimeServices.UnboxInt32(directions[index])].x >  4.5f || positions[RuntimeServices.UnboxInt32(directions[index])].x < -4.5f || (positions[RuntimeServices.UnboxInt32(directions[index])] == this.lastPosition)) {
					if (positions[RuntimeServices.UnboxInt32(directions[index])] == this.lastPosition) {
						fallback = RuntimeServices.UnboxInt32(directions[index]);
					}
					directions.RemoveAt(index);
				}
			}
			int best = default(int);
			// If every direction was dropped, the chest goes back to the previous cell. If no
			// candidate matched the previous cell, it goes forward, index 0.
			if (directions.length == 0) {
				directions.Add(fallback);
			}
			// Keeps the candidate nearest the player. On a tie the earlier one wins, because the
			// test is strictly less.
			for (index = 0; index < directions.length; index += 1) {
				if (index == 0||Vector3.Distance(positions[RuntimeServices.UnboxInt32(directions[index])], this.target.position) < Vector3.Distance(positions[RuntimeServices.UnboxInt32(directions[best])], this.target.position)) {
					best = index;
				}
			}
			float height = 0;
			// The chest lands at y -0.1 on Road cells and at 0 elsewhere.
			if (hits[RuntimeServices.UnboxInt32(directions[best])].collider.gameObject.tag == "Road") {
				height = -0.1f;
			}
			Vector3 move = positions[RuntimeServices.UnboxInt32(directions[best])];
			move.y = height;
			this.lastRotation = this.nextRotation;
			this.nextRotation = rotations[RuntimeServices.UnboxInt32(directions[best])];
			RaycastHit targetHit = default(RaycastHit);
			Physics.Raycast(this.target.position + Vector3.up * 5, Vector3.down, out targetHit, 10, 256);
			// The cell is chosen first, but the jump is made only while the player is within
			// chaseDistance, on Road or Grass, and the game is not over. Otherwise the chest goes
			// dormant.
			if (Vector3.Distance(this.target.position, this.myTransform.position) >= this.chaseDistance || Master.gameOver || (targetHit.collider.tag != "Road" && targetHit.collider.tag != "Grass")) {
				this.DeactivateMimic();
			}
			else {
				this.Jump(move);
			}
		}
	}
	
	public void Jump(Vector3 move) {
		// The old target becomes the start, so each jump begins where the previous one was aimed.
		// center is placed jumpArc below the midpoint to shape the arc.
		this.lastPosition = this.nextPosition;
		this.nextPosition = move;
		this.timeStamp = this.moveDuration + Time.time;
		this.center = (this.lastPosition + this.nextPosition) * 0.5f;
		this.center -= new Vector3(0, this.jumpArc, 0);
		this.start = this.lastPosition - this.center;
		this.end = this.nextPosition - this.center;
		this.moving = true;
	}
	
	public void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Pendulum") {
			this.Die();
		}
	}
	
	public void OnParticleCollision(GameObject other) {
		if (other.tag == "Fire") {
			this.Die();
		}
	}
	
	public void Die() {
		this.dead = true;
		this.deathEffect.Emit(30);
		((AudioSource)this.deathEffect.GetComponent(typeof(AudioSource))).Play();
		this.top.gameObject.SetActive(false);
		this.bottomMesh.enabled = false;
		((Collider)base.GetComponent(typeof(Collider))).enabled = false;
		UnityEngine.Object.Instantiate(this.rupee, new Vector3(this.nextPosition.x, 0.3f, this.nextPosition.z), Quaternion.identity);
	}
}
