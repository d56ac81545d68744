/*
 * Places a marker at the saved Distance along z, or hides it when the stored value is 12 or less.
 */
using System;
using UnityEngine;

[Serializable]
public class RecordDistance : MonoBehaviour
{
    public RecordDistance()
    {
    }

    public virtual void Start()
    {
        // PlayerPrefs.GetInt gives 0 when no Distance is saved, so the marker is hidden then; a
        // saved 20 moves it to z = 20.
        if (PlayerPrefs.GetInt("Distance") > 12)
        {
            int distance = PlayerPrefs.GetInt("Distance");
            Vector3 position = transform.position;
            position.z = distance;
            transform.position = position;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
