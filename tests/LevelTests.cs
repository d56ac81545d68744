using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// the scripts share the engine's static state, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	[Fact]
	public void PercentChancePicksByWeight()
	{
		// a fixed seed keeps the share the same on each run
		Random.InitState(7);
		var generator = new LevelGenerator();
		int[] picks = new int[3];
		// weights 1, 3, 0: index 1 is expected 3 times in 4, 0.75, checked within 0.03; a weight
		// of 0 is never picked
		for (int i = 0; i < 4000; i++) picks[generator.PercentChance(new float[] { 1, 3, 0 })]++;
		Assert.InRange(picks[1] / 4000f, 0.72f, 0.78f);
		Assert.Equal(0, picks[2]);
	}

	/// <summary>
	/// ordered by z, so the first is the block furthest behind
	/// </summary>
	static List<GameObject> Blocks() => Engine.Live().Where(o => o.GetComponent<RecycleBlock>()).OrderBy(o => o.transform.position.z).ToList();

	/// <summary>
	/// a clone's name is its prefab's plus "(Clone)"; this gives the category of the type whose
	/// groups hold that prefab
	/// </summary>
	static string TypeOf(GameObject block) => Find("Level").GetComponent<LevelGenerator>().types
		.First(t => t.groups.Any(g => g.terrainBlocks.Any(b => block.name == b.name + "(Clone)"))).category;

	[Fact]
	public void TutorialsThenRowsAheadRecycledBehindAndTheRecord()
	{
		Start();
		Engine.Run(1);
		List<GameObject> blocks = Blocks();
		Assert.Equal(new[] { "Tutorial Hop(Clone)", "Tutorial Road(Clone)" }, blocks.Take(2).Select(b => b.name));
		// a block stands half a row before its first row: 0.5 is row 1, 3.5 row 4, 5.5 row 6, so
		// the hop block covers rows 1 to 3 and the road rows 4 and 5
		Assert.Equal(new[] { 0.5f, 3.5f, 5.5f }, blocks.Take(3).Select(b => b.transform.position.z));
		Assert.True(LevelGenerator.count >= 20);
		List<string> types = blocks.Skip(2).Select(TypeOf).ToList();
		Assert.All(types.Zip(types.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second)); // never twice in a row
		Assert.DoesNotContain(Engine.Live(), o => o.name == "Record Distance"); // hidden: no record over 12

		Do("play", "wait 1");
		// rows 6 to 20 made plain, so the walk to 19 meets nothing
		for (int z = 6; z < 21; z++) Row(z, "Meadow");
		Do("w", "w");
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorials")); // the first passed
		foreach (GameObject crossing in Engine.Live().Where(o => o.GetComponent<Spawner>() || o.tag == "Enemy" && o.transform.position.z == 4))
			Object.Destroy(crossing); // a clear road
		for (int i = 0; i < 17; i++) Do("w");
		AssertAt(0, 0, 19);
		Assert.Equal(2, PlayerPrefs.GetInt("Tutorials"));
		Assert.True(LevelGenerator.count >= 19 + 15);
		Assert.Equal("Tutorial Road(Clone)", Blocks()[0].name); // the rows 15 and more behind are gone
		Assert.True(Until(() => Player.deathBy.text != "", 30));
		Do("wait 2", "retry", "wait 1.5");
		Assert.Equal(19, PlayerPrefs.GetInt("Distance"));
		Assert.Equal(19, Find("Record Distance").transform.position.z);
		Engine.Run(1);
		Assert.DoesNotContain(Blocks(), b => b.name.StartsWith("Tutorial"));
		Assert.Equal(0.5f, Blocks()[0].transform.position.z); // the first laid block begins at row 1
		// straight down from 5 above, 10 long, hitting only the layers in mask 256
		Assert.True(Physics.Raycast(At + Vector3.up * 5, Vector3.down, out RaycastHit ground, 10, 256));
		Assert.Null(ground.collider.transform.parent); // the start tile is the scene's own ground
	}
}
