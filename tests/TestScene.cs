using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// builds a small scene for a test, as the example builds the game's, and loads it in place of the last
static class TestScene
{
	public static void Load(Action build)
	{
		SceneManager.Register(100, build);
		SceneManager.LoadScene(100);
	}

	public static GameObject Object(string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject(name, parent);
		go.transform.position = position;
		return go;
	}

	public static AudioSource Audio(GameObject go)
	{
		AudioSource audio = go.AddComponent<AudioSource>();
		audio.clip = new AudioClip { length = 100 }; // long enough to tell that it was played
		return audio;
	}
}
