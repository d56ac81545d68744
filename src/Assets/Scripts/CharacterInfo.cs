/*
 * Plain serializable record describing one character's portrait, cost, gate, hopping object and
 * unlock state.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable] public class CharacterInfo {
	public string name;
	public Sprite portrait;
	public int cost;
	public int localPosition;
	public RandomHopping hopping;
	public ArchDoor gate;
	public bool unlocked;
}
