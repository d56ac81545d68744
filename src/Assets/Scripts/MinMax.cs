/*
 * A float range; callers roll Random.Range(min, max) from it.
 */
using System;

[Serializable]
public class MinMax
{
    public float min;

    public float max;

    public MinMax()
    {
    }
}
