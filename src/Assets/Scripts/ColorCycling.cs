/*
 * Loops the material color through the gradient, one full pass every 1 / speed seconds.
 */
using UnityEngine;
	
[System.Serializable] public class ColorCycling : MonoBehaviour {
	public Gradient gradient;
	public float speed;
	public Renderer myRenderer;
	
	private float duration;
	
	public virtual void Start() {
		duration = 1 / speed;
	}
	
	public virtual void Update() {
		var t = Time.time / duration;
		
		// Keeping only the fractional part wraps t, so t = 2.3 samples 0.3.
		var rounded = Mathf.Floor(t);
		
		myRenderer.material.color = gradient.Evaluate(t - rounded);
	}
	
	public virtual void Main() {
	}
}
