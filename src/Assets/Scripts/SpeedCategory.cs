/*
 * One weighted lane profile: its chance, speed and interval ranges, texture scroll speed and
 * spawnable prefabs.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedCategory
{
    public string name;

    public float chance;

    public float textureScrollSpeed;

    public MinMax speedRange;

    public MinMax spawnInterval;

    public GameObject[] monsters;

    public SpeedCategory()
    {
    }
}
