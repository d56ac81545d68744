using UnityEngine;

/// <summary>
/// Visuals and effects for one playable character.
/// </summary>
[System.Serializable]
public class Character {
	public string name;
    public Mesh mesh;
    public Material material;

	public GameObject constantEffect; // A constant effect to layer. Should NOT be parented to the player
    public ParticleSystem movementEffect; // An effect frequently emitted as the player moves
    public ParticleSystem groundEffect; // A unique effect that occurs on each ground transition
    /// <summary>
    /// Number of ground effect particles emitted on each transition.
    /// </summary>
    public int groundEmitCount; // The emit amount of the ground effect given its type
}
