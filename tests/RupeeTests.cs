/*
 * Checks rupees. Those the level generator lays sit 0.3 above road or grass. Hopping onto one adds
 * its value once to the stored count, which stops at 99999999, and rupees left far behind are
 * removed. A fountain chest opened by a nearby hop throws three rupees around itself, and a mimic
 * wakes as the player nears, moves after it tile by tile, stops once left behind and drops a rupee
 * where a monster kills it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RupeeTests
{
	/// <summary>
	/// Any object carrying a Collectible counts, which includes the rupees a chest or mimic gives.
	/// </summary>
	static GameObject[] Rupees() => Engine.Live().Where(o => o.GetComponent<Collectible>()).ToArray();

	[Fact]
	public void RupeesLieOnRoadAndGrassAndAreCollected()
	{
		Start(3);
		Engine.Run(2);
		// Parenting the player to an object at z 40 moves it forward at once, so new rows are laid
		// ahead of it during the next second.
		Player.transform.parent = TestScene.Object("Carrier", new Vector3(0, 0, 40)).transform; // carried past the rows laid at the start
		Engine.Run(1);
		Assert.Contains(Rupees(), rupee => rupee.transform.position.z > 25); // the rows laid since get theirs
		Assert.All(Rupees(), rupee =>
		{
			// The downward ray from five units above, limited by the given mask, finds the ground
			// under each rupee.
			Assert.True(Physics.Raycast(rupee.transform.position + Vector3.up * 5, Vector3.down, out RaycastHit hit, 10, 256));
			Assert.Contains(hit.collider.tag, new[] { "Road", "Grass" });
			Assert.Equal(0.3f, rupee.transform.position.y);
		});

		Play("Meadow", "Meadow", "Meadow");
		PlayerPrefs.SetInt("Rupees", 99999990);
		Collectible blue = Object.Instantiate(GameScene.prefabs["Blue Rupee"], new Vector3(0, 0.3f, 1), Quaternion.identity).GetComponent<Collectible>();
		Collectible behind = Object.Instantiate(GameScene.prefabs["Red Rupee"], new Vector3(0, 0.3f, -10), Quaternion.identity).GetComponent<Collectible>();
		Do("w");
		// The blue rupee on row 1 adds 5: 99999990 + 5 = 99999995, and the run's own tally shows
		// the same 5.
		Assert.Equal(99999995, PlayerPrefs.GetInt("Rupees"));
		Assert.Equal(5, Master.rupeesGathered);
		Assert.False(blue.rupeeChild.activeInHierarchy);
		Assert.Equal(30, blue.collectEffect.particleCount);
		Assert.True(blue.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("RupeeCollection"));
		Assert.Contains(blue.GetComponent<AudioSource>().clip, blue.clips);
		Assert.True(blue.GetComponent<AudioSource>().isPlaying);
		Assert.False(behind); // far behind: gone
		// These hops end on row 2 after crossing row 1 again, where the taken rupee lay.
		Do("w", "s", "w");
		Assert.Equal(99999995, PlayerPrefs.GetInt("Rupees")); // once only
		Object.Instantiate(GameScene.prefabs["Red Rupee"], new Vector3(0, 0.3f, 3), Quaternion.identity);
		Do("w");
		Assert.Equal(99999999, PlayerPrefs.GetInt("Rupees")); // clamped
	}

	[Fact]
	public void AFountainChestArcsThreeRupeesToDistinctSpots()
	{
		Play("Meadow", "Fountain Row");
		Transform chest = Find("Fountain Chest").transform;
		Do("w");
		Assert.True(chest.GetComponent<AudioSource>().isPlaying);
		Engine.Run(2);
		GameObject[] rupees = Rupees().Where(r => Vector3.Distance(r.transform.position, chest.position) < 2).ToArray();
		Assert.Equal(3, rupees.Length);
		Assert.Equal(3, rupees.Select(r => r.transform.position).Distinct().Count());
		Assert.All(rupees, r =>
		{
			Assert.Contains(r.name, new[] { "Green Rupee(Clone)", "Blue Rupee(Clone)" }); // medium difficulty
			Assert.Equal(0.3f, r.transform.position.y, 3);
			// Each rupee lands one tile from the chest, straight or diagonal: distances from 1 up
			// to about 1.414 fit the range.
			Assert.InRange(Vector3.Distance(r.transform.position, chest.position + new Vector3(0, 0.3f, 0)), 0.99f, 1.42f);
		});
		Assert.True(chest.Find("Lid").localEulerAngles.x > 200); // opened
		Do("w", "w");
		Assert.Equal(3, Rupees().Count(r => Vector3.Distance(r.transform.position, chest.position) < 2)); // opened once
	}

	[Fact]
	public void AMimicWakesChasesGivesUpAndDiesToAMonster()
	{
		Play("Meadow", "Mimic Row", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow");
		Transform mimic = Find("Mimic").transform;
		Do("wait 0.5");
		Vector3 woke = mimic.position;
		Assert.Equal(new Vector3(2, 0, 2), woke); // asleep at 2.8 from the player
		Do("w", "wait 0.8"); // 2.2 from it: it wakes
		// Waits until the mimic has left its spot and its x and z are whole numbers again, that
		// is, until a full tile move is done.
		Assert.True(Until(() => mimic.position != woke && Mathf.Abs(mimic.position.x - Mathf.Round(mimic.position.x)) < 0.01f && Mathf.Abs(mimic.position.z - Mathf.Round(mimic.position.z)) < 0.01f, 2));
		Assert.True(mimic.position == new Vector3(1, 0, 2)); // a tile toward the player
		for (int i = 0; i < 9; i++) Do("w");
		Engine.Run(2);
		Vector3 left = mimic.position;
		Engine.Run(2);
		Assert.Equal(left, mimic.position); // past its chase distance it stays
		Assert.Equal("", Player.deathBy.text);

		GameObject slime = Object.Instantiate(GameScene.prefabs["Slime"], left, Quaternion.identity);
		slime.GetComponent<Obstacle>().speed = 0;
		Engine.Step();
		Mimic_Chest chest = mimic.GetComponent<Mimic_Chest>();
		Assert.Equal(30, chest.deathEffect.particleCount);
		Assert.False(chest.top.gameObject.activeInHierarchy || chest.bottomMesh.enabled || mimic.GetComponent<Collider>().enabled);
		Assert.Contains(Rupees(), r => r.transform.position.x == left.x && r.transform.position.z == left.z);
	}
}
