/*
 * Publishes the inspector-set log and monster speed categories through static fields so every
 * Spawner can read them.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnList : MonoBehaviour
{
    public SpeedCategory[] logSpeedCategories;

    public SpeedCategory[] monsterSpeedCategories;

    [NonSerialized]
    public static SpeedCategory[] logCategories;

    [NonSerialized]
    public static SpeedCategory[] monsterCategories;

    public SpawnList()
    {
    }

    public virtual void Awake()
    {
        // This runs in Awake so the statics are set before Spawner.Start reads them; if there are
        // several SpawnLists, the last Awake to run wins.
        logCategories = logSpeedCategories;
        monsterCategories = monsterSpeedCategories;
    }

    public virtual void Main()
    {
    }
}
