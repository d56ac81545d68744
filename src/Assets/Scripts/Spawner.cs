/*
 * Spawns moving logs or monsters across a lane from one side. Start fixes everything for the
 * spawner's lifetime: it picks one SpeedCategory from SpawnList's statics by weight, rolls one
 * speed and a first interval, chooses the side and facing, and sets the parent's TextureOffset to
 * scroll to match. Update then instantiates a random prefab from that category whenever the lane
 * is within Master.leadDistance of Controller.position and the interval has elapsed. It passes the
 * speed, and the opposite side's x as the limit. SpawnList.Awake must run before Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour
{
    public SpawnType spawnType;

    public float spawnPointY;

    public float travelArea;

    public SpawnDirection spawnDirection;

    private SpeedCategory[] speedCategories;

    private TextureOffset textureOffset;

    private Vector3 spawnPoint;

    private float timeStamp;

    private Quaternion direction;

    private float speed;

    private float interval;

    private SpeedCategory category;

    public Spawner()
    {
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // The gizmo is travelArea wide and one row deep, shifted half a row forward like the spawn
        // point.
        Gizmos.DrawWireCube(transform.position + new Vector3(0, 0, 0.5f), new Vector3(travelArea, 10, 1));
    }

    public virtual void Start()
    {
        spawnPoint = ((Transform)gameObject.GetComponent(typeof(Transform))).position;
        // Moves half a row forward along z; y comes from spawnPointY rather than from the object.
        spawnPoint.z = spawnPoint.z + 0.5f;
        spawnPoint.y = spawnPointY;
        // Reading parent requires the spawner to have a parent transform; a parent without a
        // TextureOffset leaves textureOffset null.
        if (((Transform)gameObject.GetComponent(typeof(Transform))).parent.gameObject.GetComponent(typeof(TextureOffset)))
        {
            textureOffset = (TextureOffset)((Transform)gameObject.GetComponent(typeof(Transform))).parent.gameObject.GetComponent(typeof(TextureOffset));
        }
        if (spawnType == SpawnType.Log)
        {
            speedCategories = SpawnList.logCategories;
        }
        else
        {
            speedCategories = SpawnList.monsterCategories;
        }
        // Two-pass weighted pick: sum the weights, roll in [0, sum], then take the first category
        // whose running total reaches the roll.
        float chanceSum = 0;
        int i = 0;
        while (i < speedCategories.Length)
        {
            chanceSum += speedCategories[i].chance;
            i++;
        }
        float randomValue = UnityEngine.Random.Range(0, chanceSum);
        chanceSum = 0;
        i = 0;
        while (i < speedCategories.Length)
        {
            chanceSum += speedCategories[i].chance;
            if (randomValue <= chanceSum)
            {
                category = speedCategories[i];
                // Setting i to Length ends the loop after the increment, so it acts as a break.
                i = speedCategories.Length;
            }
            i++;
        }
        // Speed stays fixed for every object this spawner makes; only the interval is rolled again
        // for each spawn.
        speed = UnityEngine.Random.Range(category.speedRange.min, category.speedRange.max);
        interval = UnityEngine.Random.Range(category.spawnInterval.min, category.spawnInterval.max);
        // Setting timeStamp to now makes the first spawn happen on the first in-range Update.
        timeStamp = Time.time;
        randomValue = UnityEngine.Random.value;
        if (spawnDirection == SpawnDirection.Random)
        {
            if (UnityEngine.Random.value > 0.5f)
            {
                // The +travelArea side faces -x and negates the scroll speed; the -travelArea side
                // faces +x and keeps it positive.
                spawnPoint.x = travelArea;
                direction = Quaternion.LookRotation(Vector3.left, Vector3.up);
                if (textureOffset)
                {
                    textureOffset.scrollSpeed = -category.textureScrollSpeed;
                }
            }
            else
            {
                spawnPoint.x = -travelArea;
                direction = Quaternion.LookRotation(Vector3.right, Vector3.up);
                if (textureOffset)
                {
                    textureOffset.scrollSpeed = category.textureScrollSpeed;
                }
            }
        }
        else if (spawnDirection == SpawnDirection.Left)
        {
            spawnPoint.x = travelArea;
            direction = Quaternion.LookRotation(Vector3.left, Vector3.up);
            if (textureOffset)
            {
                textureOffset.scrollSpeed = -category.textureScrollSpeed;
            }
        }
        else
        {
            spawnPoint.x = -travelArea;
            direction = Quaternion.LookRotation(Vector3.right, Vector3.up);
            if (textureOffset)
            {
                textureOffset.scrollSpeed = category.textureScrollSpeed;
            }
        }
    }

    public virtual void Update()
    {
        // With leadDistance 10 and Controller.position 40, a lane spawns only while its spawn z
        // lies between 30 and 50.
        if (Mathf.Abs(spawnPoint.z - Controller.position) <= Master.leadDistance)
        {
            if (!(timeStamp > Time.time))
            {
                // A category with no monsters never spawns and never reschedules.
                if (category != null && category.monsters.Length > 0)
                {
                    GameObject monster = UnityEngine.Object.Instantiate(category.monsters[UnityEngine.Random.Range(0, category.monsters.Length)], spawnPoint, direction);
                    // Each prefab needs an Obstacle or, failing that, a LeechMovement; xLimit is
                    // the mirrored spawn x, so a spawn at +8 gets a limit of -8.
                    if (monster.GetComponent(typeof(Obstacle)))
                    {
                        ((Obstacle) monster.GetComponent(typeof(Obstacle))).speed = speed;
                        ((Obstacle) monster.GetComponent(typeof(Obstacle))).xLimit = -spawnPoint.x;
                    }
                    else
                    {
                        ((LeechMovement) monster.GetComponent(typeof(LeechMovement))).speed = speed;
                        ((LeechMovement) monster.GetComponent(typeof(LeechMovement))).xLimit = -spawnPoint.x;
                    }
                    interval = UnityEngine.Random.Range(category.spawnInterval.min, category.spawnInterval.max);
                    // Each spawn rolls a fresh interval between spawnInterval.min and max.
                    timeStamp = Time.time + interval;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
