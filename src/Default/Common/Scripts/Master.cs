/*
 * Runs one game's score display and end-of-game flow. Awake resets the static counters that other
 * scripts read and update during play, and on a first launch fills PlayerPrefs with locked
 * characters and zero totals. FixedUpdate shows the saved rupee total and the distance each
 * physics step. Once gameOver is set, it starts EndGame, which fills the stat texts, saves a new
 * best distance, then opens a seven-second revive offer or goes straight to the stats transition.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Master : MonoBehaviour {
	
	public bool deletePrefs;
	public bool unlockAll;
	public int activeDistance;
	public int reviveTransition;
	public int statTransition;
	public int skipTransition;
	public float endGameDelay;
	public int reviveCost;
	public Text countdown;
	public TextBox totalRupees;
	public TextBox distance;
	public TextBox stat_Deaths;
	public TextBox stat_Rupees;
	public TextBox stat_Distance;
	[NonSerialized]
	public static int rupeesGathered;
	[NonSerialized]
	public static int distanceTraveled;
	[NonSerialized]
	public static int deaths;
	[NonSerialized]
	public static bool start;
	[NonSerialized]
	public static bool gameOver;
	/// <summary>
	/// Phase of the end-of-game flow. It is 0 until EndGame starts, and EndGame sets 3 before its
	/// first yield, so it starts only once. It is 1 during the revive countdown, and 2 once a
	/// transition has started or after Revived. FixedUpdate acts only on 0 and 1.
	/// </summary>
	[NonSerialized]
	public static int transition;
	[NonSerialized]
	public static int leadDistance;
	private float timeStamp;
	private UITransitions uiTransitions;
	
	public void Awake() {
		Master.gameOver = false;
		Master.start = false;
		// Copied to a static so other scripts, such as Oscillate, can compare their distance
		// against it.
		Master.leadDistance = this.activeDistance;
		Master.rupeesGathered = 0;
		Master.distanceTraveled = 0;
		Master.deaths = 0;
		Master.transition = 0;
		this.uiTransitions = (UITransitions)base.GetComponent(typeof(UITransitions));
		int index = 0;
		// Clearing everything also clears FirstTime, so the first-launch block below sets up the
		// save again.
		if (this.deletePrefs) {
			PlayerPrefs.DeleteAll();
		}
		if (this.unlockAll) {
			index = 0;
			for (; index < 30; index += 1) {
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("Character_", index), 1);
			}
		}
		// On first launch only character 0 is unlocked. This block runs after the unlock loop, so
		// on that launch it sets characters 1 to 29 back to 0.
		if (PlayerPrefs.GetInt("FirstTime") != 1) {
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("Character_", 0), 1);
			index = 1;
			for (; index < 30; index += 1) {
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("Character_", index), 0);
			}
			PlayerPrefs.SetInt("Current", 0);
			PlayerPrefs.SetInt("Rupees", 0);
			PlayerPrefs.SetInt("Character", 0);
			PlayerPrefs.SetInt("Distance", 0);
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("Tutorials", 0);
		}
	}
	
	public void FixedUpdate() {
		this.totalRupees.textbox.text = RuntimeServices.op_Addition(PlayerPrefs.GetInt("Rupees"), string.Empty);
		this.distance.textbox.text = RuntimeServices.op_Addition(Master.distanceTraveled, string.Empty);
		if (Master.gameOver) {
			if (Master.transition == 0) {
				this.StartCoroutine(this.EndGame());
			}
			else {
				if (Master.transition == 1) {
					// Counts whole seconds left, rounded up. With timeStamp 3.2 s ahead it shows
					// 4, and the colour sits 4/7 of the way from red to yellow.
					float secondsLeft = Mathf.Clamp(Mathf.Ceil(this.timeStamp - Time.time), 0, 10);
					this.countdown.text = RuntimeServices.op_Addition(secondsLeft, string.Empty);
					this.countdown.color = Color.Lerp(Color.red, Color.yellow, secondsLeft / 7);
					if (this.timeStamp < Time.time) {
						this.StartCoroutine(this.uiTransitions.Transition(this.skipTransition));
						Master.transition = 2;
					}
				}
			}
		}
	}
	
	public void Revived() {
		Master.transition = 2;
	}
	
	public IEnumerator EndGame() {
		Master.transition = 3;
		yield return new WaitForSeconds(this.endGameDelay);
		this.stat_Deaths.textbox.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.stat_Deaths.prefix, Master.deaths), this.stat_Deaths.suffix);
		this.stat_Rupees.textbox.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.stat_Rupees.prefix, Master.rupeesGathered), this.stat_Rupees.suffix);
		this.stat_Distance.textbox.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.stat_Distance.prefix, Master.distanceTraveled), this.stat_Distance.suffix);
		if (PlayerPrefs.GetInt("Distance") < Master.distanceTraveled) {
			PlayerPrefs.SetInt("Distance", Master.distanceTraveled);
		}
		// A revive is offered only when the saved rupee total covers reviveCost. The 7 s window
		// matches the divisor used for the countdown colour.
		if (PlayerPrefs.GetInt("Rupees") < this.reviveCost) {
			this.StartCoroutine(this.uiTransitions.Transition(this.statTransition));
			Master.transition = 2;
		}
		else {
			this.StartCoroutine(this.uiTransitions.Transition(this.reviveTransition));
			Master.transition = 1;
			this.timeStamp = Time.time + 7;
		}
	}
}
