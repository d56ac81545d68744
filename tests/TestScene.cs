using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// builds a small scene for a test, as the example builds the game's, and loads it in place of the last
static class TestScene
{
	/// <summary>
	/// the builder is registered under scene index 100, then loaded
	/// </summary>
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

// the game's scene as the example builds it, driven by the example's commands
static class Game
{
	// a first run: prefs cleared, the scene built with a fixed seed; with the tutorials done, rows of one tile
	public static void Start(int seed = 1, bool tutorialsDone = false)
	{
		// prefs are cleared and the seed is set before the scene is built, so each start lays the
		// same level; the tutorials flag is written after the build
		PlayerPrefs.DeleteAll();
		UITransitions.firstRun = true;
		UnityEngine.Random.InitState(seed);
		Program.Start();
		if (tutorialsDone) PlayerPrefs.SetInt("Tutorials", 2);
	}

	// a started game on rows of one tile, from the scene's ground at row 0, the given blocks laid from row 1 on
	public static void Play(params string[] rows)
	{
		Start(1, true);
		// play, then the one second the start waits before keys move the player
		Do("play", "wait 1");
		// rows[0] goes to row 1; row 0 stays the scene's ground
		for (int z = 0; z < rows.Length; z++) Row(z + 1, rows[z]);
	}

	// runs until the condition holds, for at most the given seconds
	public static bool Until(System.Func<bool> condition, float seconds = 10)
	{
		// seconds / fixedDeltaTime steps, so 10 s at 0.02 is 500; the condition is read once more
		// after the last step
		for (int n = (int)(seconds / Time.fixedDeltaTime); n > 0 && !condition(); n--) Engine.Step();
		return condition();
	}

	public static string Do(params string[] commands)
	{
		// the last command's answer, or null when no commands are given
		string seen = null;
		foreach (string command in commands) seen = Program.Command(command);
		return seen;
	}

	public static Controller Player => GameScene.player;
	public static Vector3 At => GameScene.player.transform.position;

	public static void AssertAt(float x, float y, float z) =>
		Xunit.Assert.True(Vector3.Distance(At, new Vector3(x, y, z)) < 0.05f, $"the player stands at {At}, not ({x}, {y}, {z})");

	/// <summary>
	/// First throws when no live object has the name
	/// </summary>
	public static GameObject Find(string name) => System.Linq.Enumerable.First(Engine.Live(), o => o.name == name);

	public static bool Is(string animator, string state) => Find(animator).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	// puts one of the scene's blocks at row z in place of what the level generator laid there, and what crossed it
	public static GameObject Row(int z, string block)
	{
		foreach (GameObject go in Engine.Live())
			if (go.GetComponent<RecycleBlock>() is RecycleBlock laid && laid.transform.position.z + 0.5f <= z && z < laid.transform.position.z + 0.5f + laid.depth
				|| (go.GetComponent<Obstacle>() || go.GetComponent<LeechMovement>() || go.GetComponent<Collectible>()) && Mathf.Abs(go.transform.position.z - z) < 0.5f)
				UnityEngine.Object.Destroy(go);
		// one step, so the destroyed objects are gone before the new block comes
		Engine.Step();
		// z - 0.5 makes z the block's first row
		return UnityEngine.Object.Instantiate(GameScene.prefabs[block], new Vector3(0, 0, z - 0.5f), Quaternion.identity);
	}
}
