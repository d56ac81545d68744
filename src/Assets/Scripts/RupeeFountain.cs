/*
 * Runs a one-time rupee burst from a trigger: when an object tagged Player enters, it plays its
 * AudioSource and runs SpawnRupees. That coroutine launches three weighted-random rupees, each
 * toward a different landing point, and records each flight in rupees. While animate is set,
 * FixedUpdate moves every flight along an arc and swings top open. Start must run first, because
 * it picks the difficulty's table and sums its weights into totalChance.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RupeeFountain : MonoBehaviour
{
    public Difficulty difficulty;

    public RupeeChance[] easyRupees;

    public RupeeChance[] mediumRupees;

    public RupeeChance[] hardRupees;

    public float arc;

    public float arcDuration;

    public float spawnInterval;

    public Transform top;

    public float openAngle;

    public float openSpeed;

    public ParticleSystem openingEffect;

    private bool unlocked;

    private bool animate;

    private RupeeChance[] spawnableRupees;

    /// <summary>
    /// Landing points in local space around the object, all at height 0.3, in eight distinct
    /// directions.
    /// </summary>
    private Vector3[] ends = new Vector3[]
	{
		new Vector3(0, 0.3f, 1),
		new Vector3(1, 0.3f, 1),
		new Vector3(-1, 0.3f, 1),
		new Vector3(-1, 0.3f, 0),
		new Vector3(1, 0.3f, 0),
		new Vector3(-1, 0.3f, -1),
		new Vector3(0, 0.3f, -1),
		new Vector3(1, 0.3f, -1)
	};

    private RupeeAnimation[] rupees;

    /// <summary>
    /// Indices into ends that are still unused; each spawn removes one, so the three rupees land at
    /// different points.
    /// </summary>
    private UnityScript.Lang.Array openEnds = new UnityScript.Lang.Array(new object[]
	{
		0,
		1,
		2,
		3,
		4,
		5,
		6,
		7
	});

    private float totalChance;

    public RupeeFountain()
    {
    }

    public virtual void Start()
    {
        if (difficulty == Difficulty.Easy)
        {
            spawnableRupees = easyRupees;
        }
        else if (difficulty == Difficulty.Medium)
        {
            spawnableRupees = mediumRupees;
        }
        else
        {
            spawnableRupees = hardRupees;
        }
        for (int i = 0; i < spawnableRupees.Length; i++)
        {
            // Weights need not sum to 1; rolls are made against this total.
            totalChance += spawnableRupees[i].chance;
        }
    }

    public virtual void FixedUpdate()
    {
        if (animate && unlocked)
        {
            for (int i = 0; i < rupees.Length; i++)
            {
                // Unity's null check also skips rupees whose objects have been destroyed.
                if (rupees[i].rupee != null)
                {
                    // Progress runs from 0 at launch to 1 at landing; with arcDuration 1, half a
                    // second after launch t = 1 - 0.5/1 = 0.5.
                    float t = 1 - (rupees[i].timeStamp - Time.time) / arcDuration;
                    // start and end are offsets from the lowered center, so slerping between them
                    // and adding center back traces a curve that rises above the straight line.
                    rupees[i].rupee.position = Vector3.Slerp(rupees[i].start, rupees[i].end, t);
                    rupees[i].rupee.position = rupees[i].rupee.position + rupees[i].center;
                }
            }
            if (top != null)
            {
                // Eases the lid toward openAngle about its local x axis, covering fixedDeltaTime *
                // openSpeed of the remaining angle each step.
                top.localRotation = Quaternion.Lerp(top.localRotation, Quaternion.Euler(Vector3.right * openAngle), Time.fixedDeltaTime * openSpeed);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        // unlocked is set in the coroutine's first step, which runs inside StartCoroutine, so a
        // second entry cannot start another burst.
        if (!unlocked && collider.gameObject.tag == "Player")
        {
            StartCoroutine(this.SpawnRupees());
            ((AudioSource) gameObject.GetComponent(typeof(AudioSource))).Play();
        }
    }

    public virtual IEnumerator SpawnRupees()
    {
        unlocked = true;
        animate = true;
        Transform myTransform = transform;
        // The emission module writes straight through to openingEffect, so toggling it here starts
        // the particles and the last step stops them.
        ParticleSystem.EmissionModule emission = openingEffect.emission;
        emission.enabled = true;
        for (int i = 0; i < 3; i++)
        {
            int openingIndex = UnityEngine.Random.Range(0, openEnds.length);
            Vector3 endEdge = myTransform.TransformPoint(ends[RuntimeServices.UnboxInt32(openEnds[openingIndex])]);
            openEnds.RemoveAt(openingIndex);
            // Midpoint of the launch and landing points, dropped by arc; a larger arc gives a
            // higher, rounder flight.
            Vector3 center = (myTransform.position + endEdge) * 0.5f - new Vector3(0, arc, 0);
            Vector3 start = myTransform.position - center;
            Vector3 end = endEdge - center;
            GameObject rupee = null;
            // Weighted pick: with weights 3 and 1, a roll of 3.5 passes the first running total of
            // 3 and selects the second at 4.
            float chance = UnityEngine.Random.Range(0, totalChance);
            float tempChance = 0;
            for (int j = 0; j < spawnableRupees.Length; j++)
            {
                tempChance += spawnableRupees[j].chance;
                if (chance <= tempChance)
                {
                    rupee = spawnableRupees[j].rupee;
                    break;
                }
            }
            Transform rupeeTransform = Instantiate(rupee, myTransform.position, Quaternion.identity).transform;
            float timeStamp = Time.time + arcDuration;
            // The flight list grows by copying into a new array with one more entry per spawn.
            UnityScript.Lang.Array rupeeArray = new UnityScript.Lang.Array();
            if (!RuntimeServices.EqualityOperator(rupees, null))
            {
                rupeeArray = new UnityScript.Lang.Array((IEnumerable) rupees);
            }
            rupeeArray.Add(new RupeeAnimation(rupeeTransform, start, end, center, timeStamp));
            rupees = (RupeeAnimation[]) rupeeArray.ToBuiltin(typeof(RupeeAnimation));
            // After the third rupee, it waits until that flight ends plus 0.1 s before stopping
            // the animation, so every flight has reached t = 1.
            if (i == 2)
            {
                yield return new WaitForSeconds(arcDuration + 0.1f);
                animate = false;
            }
            else
            {
                yield return new WaitForSeconds(spawnInterval);
            }
        }
        // Particles keep emitting for one second after the animation stops.
        yield return new WaitForSeconds(1);
        emission.enabled = false;
    }

    public virtual void Main()
    {
    }
}
