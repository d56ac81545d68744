using UnityEngine;
using UnityEngine.SceneManagement;
	
[System.Serializable] public class Buttons : MonoBehaviour 
{
	public UITransitions uiTransitions;
	public int resetTransition; // value identifying the transition to start when the 'Retry' button is pressed. Refers to an entry in uiTransitions
	public int reviveTransition; // see above
	public Camera gameCamera;
	public GameObject characterCamera;
	public Controller controller;
	public GameObject characterSelectBlock;
	
	private bool loading;
	private AudioSource myAudio;
	
	public virtual void Start() {
		loading = false;
		if (GetComponent(typeof(AudioSource))) myAudio = (GetComponent(typeof(AudioSource)) as AudioSource);
	}
	
	// called from UI
	public virtual void RetryButton(float delay) { // spawn the reset ui transition & load the next scene after a delay
		if (!loading) {
			loading = true;
			if (myAudio != null) myAudio.Play();
			StartCoroutine(uiTransitions.Transition(resetTransition));
			Invoke("SceneChange", delay);
		}
	}
	
	// called from UI
	public virtual void UITransition(int nextTransition) {
		if (!loading) StartCoroutine(uiTransitions.Transition(nextTransition));
	}
	
	// called from UI
	public virtual void StartGame() {
		// imposed in case settings were not properly applied when PlayButton() was first called
		controller.SwitchCharacter(PlayerPrefs.GetInt("Character"));
		
		Invoke("DelayStart", 1); // for dynamic objects to establish position & characters switch models (or spawn destroy animation)
	}
	
	private void SceneChange() {
		SceneManager.LoadScene(0);
	}
	
	private void DelayStart() {
		Master.start = true;
	}
	
	// called from UI
	public virtual void SkipCountDown() {
		Master.transition = 2;
	}
	
	// called from UI
	public virtual void ReviveButton() {
		StartCoroutine(controller.Revive());
		StartCoroutine(uiTransitions.Transition(reviveTransition));
	}
	
	// called from UI
	public virtual void ToMainCamera() {
		Invoke("DelayedCameraSwitch", 1);
	}
	
	// called from UI
	public virtual void ToCS_Camera() {
		// switch cameras
		characterCamera.SetActive(true);
		characterSelectBlock.SetActive(true);
		gameCamera.enabled = false;
		
		Invoke("UpdateCharacter", 1.5f);
	}
	
	private void DelayedCameraSwitch() {
		gameCamera.enabled = true;
		characterCamera.SetActive(false);
		characterSelectBlock.SetActive(false);
		
		controller.SwitchCharacter(PlayerPrefs.GetInt("Character"));
		
		Invoke("DelayStart", 1);
	}
	
	private void UpdateCharacter() {
		(characterCamera.GetComponent(typeof(CS_Camera)) as CS_Camera).UpdateSelection();
	}
	
	public virtual void Main() {
	}
}
