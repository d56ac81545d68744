/*
 * Lays the level out along z as a strip of prefabs: first the tutorial blocks not yet skipped,
 * then rows picked by weighted chance. The static `count` is the next free z. `GenerateLevel`
 * fills ahead to `range` with a short wait per row. `Update` adds a row whenever the player comes
 * within 15 units of `count`. A row picks a category by weight (never the last one used), then a
 * group by weight, then one of its blocks uniformly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Types {

  public string category;
  /// <summary>
  /// A relative weight. `PercentChance` compares draws against the total of all weights in play.
  /// </summary>
  public float chance;
  public RowGroup[] groups;

}

[Serializable]
public class RowGroup {

  public string name;
  public float chance;
  /// <summary>
  /// The number of z units the block takes. `count` advances by this after placement.
  /// </summary>
  public int depth;
  public GameObject[] terrainBlocks;

}

[Serializable]
public class TutorialGroup {

  public GameObject block;
  public int depth;

}

[Serializable]
public class LevelGenerator : MonoBehaviour {

  public TutorialGroup[] tutorials;
  public Types[] types;
  public int range;
  [NonSerialized]
  static public int firstDirtPath;
  [NonSerialized]
  static public int firstDragonPath;
  [NonSerialized]
  static public int firstGauntlet;
  /// <summary>
  /// Static, so every `LevelGenerator` shares it. `Start` resets it to 0.
  /// </summary>
  [NonSerialized]
  static public int count;

  private int lastRow;
  private Transform player;

  public LevelGenerator() {
  }

  static LevelGenerator() {
  }

  public virtual void Start() {
    player = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
    count = 0;
    lastRow = -1;
    StartCoroutine(GenerateLevel());
  }

  public virtual void Update() {
    if (player != null) {
      if (player.position.z + 15 > count) {
        GenerateRow();
      }
    }
  }

  public virtual IEnumerator GenerateLevel() {
    // The `Tutorials` pref gives how many tutorial blocks to skip. If it is at or past
    // `tutorials.Length`, none are placed.
    for (int i = PlayerPrefs.GetInt("Tutorials"); i < tutorials.Length; count += tutorials[i].depth, i++) {
      // Blocks sit at the middle of their first unit. For example, `count` 4 places a block at z
      // 4.5.
      Instantiate(tutorials[i].block, Vector3.forward * (count + 0.5f), Quaternion.identity);
    }

    while (count < range) {
      GenerateRow();
      yield return new WaitForSeconds(0.01F);
    }
  }

  public virtual void GenerateRow() {
    UnityScript.Lang.Array indexChances = new UnityScript.Lang.Array();
    UnityScript.Lang.Array chances = new UnityScript.Lang.Array();
    int i = 0;
    for (; i < types.Length; i++) {
      indexChances.Add(i);
      chances.Add(types[i].chance);
    }

    // Removing `lastRow` stops a category from repeating back to back. `indexChances` keeps the
    // original indices so the pick maps back after the removal.
    if (lastRow != -1) {
      indexChances.RemoveAt(lastRow);
      chances.RemoveAt(lastRow);
    }

    int type = (int) indexChances[PercentChance((float[]) chances.ToBuiltin(typeof(float)))];
    lastRow = type;
    chances = new UnityScript.Lang.Array();
    i = 0;
    for (; i < types[type].groups.Length; i++) chances.Add(types[type].groups[i].chance);
    RowGroup group = types[type].groups[PercentChance((float[]) chances.ToBuiltin(typeof(float)))];
    GameObject block = group.terrainBlocks[UnityEngine.Random.Range(0, group.terrainBlocks.Length)];
    Instantiate(block, Vector3.forward * (count + 0.5f), Quaternion.identity);
    count += group.depth;
  }

  public virtual int PercentChance(float[] chances) {
    float total = 0;
    int i = 0;
    for (; i < chances.Length; i++) total += chances[i];
    // Example: weights 2, 1, 1 give a total of 4. A draw of 2.5 passes 2 and stops at index 1,
    // where the running total is 3. The `<=` also maps a draw equal to `total` onto the last
    // entry.
    float sum = UnityEngine.Random.Range(0, total);
    float temp = 0;
    i = 0;
    for (; i < chances.Length; i++) {
      temp += chances[i];
      if (sum <= temp) return i;
    }

    // Reached when `chances` is empty.
    return 0;
  }

  public virtual void Main() {
  }

}
