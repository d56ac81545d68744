/*
 * Attaches a single editable alias string to a GameObject.
 */
using UnityEngine;
	
[System.Serializable] public class Alias : MonoBehaviour {
	public string alias;
	
	public virtual void Main() {
	}
}
