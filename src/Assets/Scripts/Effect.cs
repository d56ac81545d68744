/*
 * Serializable pairing of a particle system with a sound clip and its volume.
 */
using UnityEngine;

[System.Serializable] public class Effect {
	public ParticleSystem effect;
	public AudioClip clip;
	public float volume;
}
