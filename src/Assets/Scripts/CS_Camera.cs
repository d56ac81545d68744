/*
 * Drives a character-select camera that slides along z over a row of characters placed at even
 * local positions. Start loads the unlock flags for 30 characters from PlayerPrefs, jumps the
 * camera to the saved character and then deactivates its own object. Touch swipes, horizontal keys
 * and Move change targetPosition, which skips positions 20 and 42. Each change goes through
 * Selection, which shows a name or an unlock price. SelectCharacter and UnlockCharacter act on
 * lastSelection and write the result back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
	
[System.Serializable] public class CS_Camera : MonoBehaviour {
	public MinMax localRange;
	public float sensitivity;
	public float speed;
	public CharacterInfo[] characterInfo;
	public Image portrait;
	public Text characterTextbox;
	public Text unlockCost;
	public Animator selectUnlock;
	public Controller controller;
	public Button unlockButton;
	public Animator leftArrow;
	public Animator rightArrow;
	
	private float startTouch;
	private float startPosition;
	private Transform myTransform;
	
	private float targetPosition;
	private float currentSwipe;
	private int lastSelection;
	
	public virtual void Start() {
		myTransform = (GetComponent(typeof(Transform)) as Transform);
		targetPosition = 0;
		startPosition = myTransform.position.z;
		
		lastSelection = -1;
		
		// The loop reads indices 0 to 29, so characterInfo needs at least 30 entries. A stored 1
		// means unlocked, and that character's gate opens with no animation.
		for (var i = 0; i < 30; i++) {
			if (PlayerPrefs.GetInt("Character_" + i) == 1) {
				characterInfo[i].unlocked = true;
				characterInfo[i].gate.OpenImmediately();
			}
			else characterInfo[i].unlocked = false;
		}
		
		UpdatePortrait();
		
		// have camera instantly show the selected character
		targetPosition = characterInfo[PlayerPrefs.GetInt("Character")].localPosition;
		// targetPosition is kept relative to the starting z in startPosition, so the camera is
		// offset by the saved character's local position.
		Vector3 startTarget = myTransform.position;
		startTarget.z = myTransform.position.z + targetPosition;
		myTransform.position = startTarget;
		
		gameObject.SetActive(false);
	}
	
	public virtual void Update() {
		if (Input.touches.Length > 0) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) startTouch = touch.position.x;
			if (touch.phase == TouchPhase.Moved) {
				// A drag to the left makes the swipe positive, moving toward higher positions.
				currentSwipe = (startTouch - touch.position.x) * sensitivity;
				// Halving, rounding and doubling snaps to the nearest even position. For example,
				// target 4 plus swipe 3.2 gives 7.2, then 3.6, rounds to 4 and becomes 8.
				Selection((int)(Mathf.Clamp(Mathf.Round((targetPosition + currentSwipe) * 0.5f), localRange.min, localRange.max) * 2));
			}
			if (touch.phase == TouchPhase.Ended) {
				targetPosition += currentSwipe;
				targetPosition = Mathf.Clamp(Mathf.Round(targetPosition * 0.5f), localRange.min, localRange.max) * 2;
				
				// Landing on a skipped slot steps back toward where the swipe came from, for
				// example from 20 back to 18 after a positive swipe.
				if (targetPosition == 20 || targetPosition == 42) {
					if (currentSwipe > 0) targetPosition -= 2;
					else targetPosition += 2;
				}
				
				currentSwipe = 0;
				Selection((int)targetPosition);
			}
		}
		
		if (Input.GetButtonDown("Horizontal")) {
			if (Input.GetAxis("Horizontal") > 0) {
				targetPosition += 2;
				// With keys, a skipped slot is jumped in the direction of travel instead.
				if (targetPosition == 20 || targetPosition == 42) targetPosition += 2;
			}
			
			if (Input.GetAxis("Horizontal") < 0) {
				targetPosition -= 2;
				if (targetPosition == 20 || targetPosition == 42) targetPosition -= 2;
			}
			
			targetPosition = Mathf.Clamp(targetPosition, localRange.min * 2, localRange.max * 2);
			Selection((int)targetPosition);
		}
		
		// The arrows change only once their current animation has finished. Left is disabled at
		// index 0 or with no selection (-1), and right is disabled at index 29.
		if (leftArrow.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
			if ((leftArrow.GetCurrentAnimatorStateInfo(0).IsName("In") || leftArrow.GetCurrentAnimatorStateInfo(0).IsName("Disabled")) && lastSelection > 0) {
				leftArrow.CrossFade("Enabled", 0);
			}
			else if ((leftArrow.GetCurrentAnimatorStateInfo(0).IsName("In") || leftArrow.GetCurrentAnimatorStateInfo(0).IsName("Enabled")) && lastSelection <= 0) {
				leftArrow.CrossFade("Disabled", 0);
			}
		}
		
		if (rightArrow.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
			if ((rightArrow.GetCurrentAnimatorStateInfo(0).IsName("In") || rightArrow.GetCurrentAnimatorStateInfo(0).IsName("Disabled")) && lastSelection < 29) {
				rightArrow.CrossFade("Enabled", 0);
			}
			else if ((rightArrow.GetCurrentAnimatorStateInfo(0).IsName("In") || rightArrow.GetCurrentAnimatorStateInfo(0).IsName("Enabled")) && lastSelection >= 29) {
				rightArrow.CrossFade("Disabled", 0);
			}
		}
		
		// For example, with min 0 and max 30 this bounds the camera to -2..62, so a swipe can drag
		// the view one step past either end before it snaps back on release.
		var destination = Mathf.Clamp(targetPosition + currentSwipe, localRange.min - 2, (localRange.max + 1) * 2) + startPosition;		
		var newZ = Mathf.Lerp(myTransform.position.z, destination, Time.deltaTime * speed);
		Vector3 target = myTransform.position;
		target.z = newZ;
		myTransform.position = target;
	}
	
	public virtual void Selection(int c) {
		var selectionIndex = -1;
		
		// The last entry whose position matches wins. No match, such as 20, leaves -1 and changes
		// nothing.
		for (var i = 0; i < characterInfo.Length; i++) if (c == characterInfo[i].localPosition) selectionIndex = i;
		
		// Comparing with lastSelection stops hopping and the crossfade from restarting on every
		// frame of a swipe.
		if (selectionIndex != -1 && lastSelection != selectionIndex) {
			if (characterInfo[selectionIndex].unlocked) {
				characterInfo[selectionIndex].hopping.Activate();
				
				characterTextbox.text = characterInfo[selectionIndex].name;
				selectUnlock.CrossFade("ToSelect", 0);
			}
			else { // show purchase menu if possible
				characterTextbox.text = "??????";
				unlockCost.text = characterInfo[selectionIndex].cost + string.Empty;
				
				selectUnlock.CrossFade("ToUnlock", 0);
				
				// The stored Rupees balance decides whether the unlock button can be pressed.
				if (characterInfo[selectionIndex].cost <= PlayerPrefs.GetInt("Rupees")) unlockButton.interactable = true;
				else unlockButton.interactable = false;
			}
			
			lastSelection = selectionIndex;
		}
	}
	
	public virtual void UpdateSelection() {
		Selection((int)targetPosition);
	}
	
	public virtual void SelectCharacter() {
		// With nothing selected yet, this falls back to the first character.
		if (lastSelection == -1) lastSelection = 0;
		
		characterInfo[lastSelection].hopping.Deactivate();
		PlayerPrefs.SetInt("Character", lastSelection);
		
		UpdatePortrait();
	}
	
	public virtual void UpdatePortrait() {
		portrait.sprite = characterInfo[PlayerPrefs.GetInt("Character")].portrait;
		portrait.SetNativeSize();
	}
	
	public virtual void UnlockCharacter() {
		// Selection only makes the unlock button interactable when the balance covers the cost,
		// and the flag is saved so Start opens this gate next time.
		PlayerPrefs.SetInt("Rupees", PlayerPrefs.GetInt("Rupees") - characterInfo[lastSelection].cost);
		
		characterInfo[lastSelection].unlocked = true;
		PlayerPrefs.SetInt("Character_" + lastSelection, 1);
		
		selectUnlock.CrossFade("ToSelect", 0);
		
		characterInfo[lastSelection].gate.Open();
		characterInfo[lastSelection].hopping.Activate();
		characterTextbox.text = characterInfo[lastSelection].name;
	}
	
	public virtual void Move(int amount) {
		targetPosition += amount;
		// A skipped slot is passed in the direction of amount, so from 18 with amount 2 the target
		// becomes 22.
		if (targetPosition == 20 || targetPosition == 42) targetPosition += amount;
		
		if (lastSelection != -1) characterInfo[lastSelection].hopping.Deactivate();
		Selection((int)targetPosition);
	}
	
	public virtual void Main() {
	}
}
