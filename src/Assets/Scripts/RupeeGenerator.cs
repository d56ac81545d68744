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
            if (!(UnityEngine.Random.value > chance))
            {
                float num = Mathf.Round((float)UnityEngine.Random.Range(-4, 4));
                RaycastHit hitInfo = default(RaycastHit);
                if (Physics.Raycast(new Vector3(num, 10, currentRow), Vector3.down, out hitInfo, 12, 256))
                {
                    if (hitInfo.collider.gameObject.tag == "Road" || hitInfo.collider.gameObject.tag == "Grass" || hitInfo.collider.gameObject.tag == "Lilly")
                    {
                        float num2 = default(float);
                        if (hitInfo.collider.gameObject.tag == "Lilly")
                        {
                            num2 = 0.15f;
                        }
                        else
                        {
                            num2 = 0.3f;
                        }
                        GameObject original = null;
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
                        Instantiate(original, new Vector3(num, num2, currentRow), Quaternion.identity);
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
