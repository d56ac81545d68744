/*
 * Scatters weighted-random rupees along the level one row at a time. Each physics step advances
 * currentRow by one while it differs from LevelGenerator.count, and with probability chance it
 * drops a rupee at a random whole x on that row. A downward raycast checks for a Road, Grass or
 * Lilly surface there and sets the spawn height.
 */
using System;
using UnityEngine;

[Serializable]
public class RupeeGenerator : MonoBehaviour
{
    [Range(0, 1)]
    public float chance;

    public RupeeChance[] rupees;

    private int currentRow;

    private float totalChance;

    public RupeeGenerator()
    {
    }

    public virtual void Start()
    {
        currentRow = 0;
        for (int i = 0; i < rupees.Length; i++)
        {
            totalChance += rupees[i].chance;
        }
    }

    public virtual void FixedUpdate()
    {
        if (currentRow != LevelGenerator.count)
        {
            currentRow++;
            // A row spawns when Random.value is at most chance, so chance 0.2 spawns on about one
            // row in five.
            if (!(UnityEngine.Random.value > chance))
            {
                // This is the int overload of Range, so x is a whole number from -4 to 3.
                float x = Mathf.Round(UnityEngine.Random.Range(-4, 4));
                RaycastHit hitInfo = default(RaycastHit);
                // Casts from y = 10 down 12 units, against layer 8 only (mask 256).
                if (Physics.Raycast(new Vector3(x, 10, currentRow), Vector3.down, out hitInfo, 12, 256))
                {
                    if (hitInfo.collider.gameObject.tag == "Road" || hitInfo.collider.gameObject.tag == "Grass" || hitInfo.collider.gameObject.tag == "Lilly")
                    {
                        float height;
                        // Lilly hits use the lower height 0.15; Road and Grass hits use 0.3.
                        if (hitInfo.collider.gameObject.tag == "Lilly")
                        {
                            height = 0.15f;
                        }
                        else
                        {
                            height = 0.3f;
                        }
                        GameObject original = null;
                        // This local roll hides the chance field for the rest of the block.
                        float chance = UnityEngine.Random.Range(0, totalChance);
                        float tempChance = 0;
                        for (int i = 0; i < rupees.Length; i++)
                        {
                            tempChance += rupees[i].chance;
                            if (chance <= tempChance)
                            {
                                original = rupees[i].rupee;
                                break;
                            }
                        }
                        Instantiate(original, new Vector3(x, height, currentRow), Quaternion.identity);
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
