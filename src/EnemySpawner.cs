/*
 * Spawns a random prefab from `objects` at one edge of a horizontal band on a random timer, facing
 * across the band toward the other edge. `Start` fixes the spawn point and facing once. `Update`
 * compares the clock with `timeStamp`; when it is due, it fires both optional warnings,
 * instantiates the prefab, tells any `Obstacle` on it where to stop, and schedules the next spawn.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawner : MonoBehaviour {

  public GameObject[] objects;
  public SpawnDirection spawnDirection;
  public float spawnPointY;
  public float travelArea;
  public MinMax spawnInterval;
  public DragonWarning warning_1;
  public DragonWarning warning_2;

  private Vector3 spawnPoint;
  private float timeStamp;
  private Quaternion direction;
  private float speed;
  private float interval;

  public virtual void OnDrawGizmos() {
    Gizmos.color = Color.yellow;
    // The gizmo uses the same half-unit z offset that `Start` adds to the spawn point.
    Gizmos.DrawWireCube(transform.position + new Vector3(0, 0, 0.5f), new Vector3(travelArea, 10, 1));
  }

  public virtual void Start() {
    spawnPoint = ((Transform) GetComponent(typeof(Transform))).position;
    spawnPoint.z += 0.5f;
    spawnPoint.y = spawnPointY;
    interval = UnityEngine.Random.Range(spawnInterval.min, spawnInterval.max);
    // The first spawn comes after a random delay in 0 to `spawnInterval.max`, so it can arrive
    // sooner than the later ones.
    timeStamp = UnityEngine.Random.Range(0, spawnInterval.max);
    float chance = UnityEngine.Random.value;
    // `Random` picks a side with even odds. `Left` starts at +`travelArea` facing -x. Any other
    // value starts at -`travelArea` facing +x.
    if (spawnDirection == SpawnDirection.Random) {
      if (UnityEngine.Random.value > 0.5f) {
        spawnPoint.x = travelArea;
        direction = Quaternion.LookRotation(Vector3.left, Vector3.up);
      } else {
        spawnPoint.x = -travelArea;
        direction = Quaternion.LookRotation(Vector3.right, Vector3.up);
      }
    } else if (spawnDirection == SpawnDirection.Left) {
      spawnPoint.x = travelArea;
      direction = Quaternion.LookRotation(Vector3.left, Vector3.up);
    } else {
      spawnPoint.x = -travelArea;
      direction = Quaternion.LookRotation(Vector3.right, Vector3.up);
    }
  }

  public virtual void Update() {
    if (timeStamp <= Time.time) {
      if (warning_1) {
        StartCoroutine(warning_1.ActivateWarning());
      }

      if (warning_2) {
        StartCoroutine(warning_2.ActivateWarning());
      }

      GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], spawnPoint, direction);
      // The limit mirrors the spawn x. For example, a spawn x of 12 gives `xLimit` -12, the far
      // edge of the band.
      if (obstacle.GetComponent(typeof(Obstacle))) {
        ((Obstacle) obstacle.GetComponent(typeof(Obstacle))).xLimit = -spawnPoint.x;
      }

      interval = UnityEngine.Random.Range(spawnInterval.min, spawnInterval.max);
      // The next time is measured from now, so a late frame delays every later spawn rather than
      // being caught up.
      timeStamp = (Time.time + interval);
    }
  }

  public virtual void Main() {
  }

}
