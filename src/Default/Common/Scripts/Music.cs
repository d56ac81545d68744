/*
 * Plays the AudioSource's current clip, switches to the looping clip once playback stops, and
 * eases the volume toward 0.2, or toward zero after FadeOut is called.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour {
	
	public AudioClip loop;
	private AudioSource myAudio;
	private bool fade;
	
	public Music() {
	}
	
	public void Start() {
		this.myAudio = (AudioSource)base.GetComponent(typeof(AudioSource));
	}
	
	public void Update() {
		if (!this.myAudio.isPlaying) {
			this.SwitchToLoop();
		}
		// Lerp by deltaTime closes only a fraction of the gap each frame, so the volume approaches
		// its target gradually rather than jumping.
		if (this.fade != true && this.myAudio.volume != 0.2f) {
			this.myAudio.volume = Mathf.Lerp(this.myAudio.volume, 0.2f, Time.deltaTime);
		}
		else {
			if (this.fade == true && this.myAudio.volume != 0) {
				this.myAudio.volume = Mathf.Lerp(this.myAudio.volume, 0, Time.deltaTime);
			}
		}
	}
	
	public void SwitchToLoop() {
		if (this.myAudio.clip != this.loop) {
			this.myAudio.clip = this.loop;
			this.myAudio.loop = true;
			this.myAudio.Play();
		}
	}
	
	public void FadeOut() {
		this.fade = true;
	}
}
