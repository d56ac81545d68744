/*
 * Spawns wyrm prefabs on a random timer at one side of a horizontal area. Start picks the side,
 * facing and first spawn time. Update fires the warnings warningLead seconds before each spawn. It
 * then spawns the wyrm, gives its Obstacle the speed and the opposite x as its limit, and
 * schedules the next spawn.
 */
using UnityEngine;

[System.Serializable]
public class WyrmSpawner : MonoBehaviour
{
    public GameObject wyrm;

    public float spawnPointY;

    public float travelArea;

    public MinMax spawnInterval;

    public float speed;

    Vector3 spawnPoint;

    public Transform ground;

    public DragonWarning warning_1;

    public DragonWarning warning_2;

    public float warningLead;

    private float timeStamp;

    private Quaternion direction;

    private float interval;

    private bool warningTriggered;

    public WyrmSpawner()
    {
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(this.transform.position + new Vector3(0,0,0.5f), new Vector3(travelArea, 10, 1));
    }

    public virtual void Start()
    {
        var transform = (Transform)this.GetComponent("Transform");
        var position = transform.position;
        this.spawnPoint = new Vector3(position.x, position.y, position.z + 0.5f);
        this.spawnPoint.y = this.spawnPointY;
        this.interval = Random.Range(this.spawnInterval.min, this.spawnInterval.max);
        // The first spawn lands at a random game time in [0, max).
        this.timeStamp = Random.Range(0.0f, this.spawnInterval.max);

        float value = Random.value;

        if (Random.value > 0.5f)
        {
            // The wyrm spawns at +travelArea facing left, and its xLimit becomes -travelArea. For
            // example, travelArea 20 spans x from 20 to -20.
            this.spawnPoint.x = this.travelArea;
            this.direction = Quaternion.LookRotation(Vector3.left, Vector3.up);

            //9/29 added to fix wyrm fire animation backwards
            var scale = ground.localScale;
            // Mirrors the ground horizontally for leftward spawns.
            scale.x = -1;
            ground.localScale = scale;
        }
        else
        {
            this.spawnPoint.x = -this.travelArea;
            this.direction = Quaternion.LookRotation(Vector3.right, Vector3.up);

        }
    }

    public virtual void Update()
    {
        //warning
        if (timeStamp - warningLead <= Time.time && !warningTriggered)
        {
            warningTriggered = true;
            // Each warning is null-checked, so either may be left unassigned.
            if (warning_1) StartCoroutine(warning_1.ActivateWarning());
            if (warning_2) StartCoroutine(warning_2.ActivateWarning());
        }

        if (timeStamp <= Time.time)
        {
            GameObject newWyrm = Instantiate(wyrm, spawnPoint, direction);
            ((Obstacle)newWyrm.GetComponent("Obstacle")).speed = this.speed;
            ((Obstacle)newWyrm.GetComponent("Obstacle")).xLimit = -this.spawnPoint.x;
            this.interval = Random.Range(this.spawnInterval.min, this.spawnInterval.max);
            // The next spawn is random seconds after this one, within spawnInterval.
            this.timeStamp = Time.time + this.interval;
            // Re-arms the warnings for the next cycle.
            warningTriggered = false;
        }
    }

    public virtual void Main()
    {
    }
}
