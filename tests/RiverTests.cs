/*
 * Checks lava rivers: lily pads and logs become the player's parent, so they carry it, and each
 * river texture scrolls with its own flow. Stepping into open lava kills, and riding a log too far
 * to the side ends in a lava-flow death. Each test lays its own rows and waits with Until for a
 * log to line up with the player's column.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RiverTests
{
	/// <summary>
	/// Picks the log centred within 0.1 of row z and 0.3 of x 0, the one a straight hop would land
	/// on; null when none is there.
	/// </summary>
	static GameObject LogAt(float z) => Engine.Live().FirstOrDefault(o => o.tag == "Log" && Mathf.Abs(o.transform.position.z - z) < 0.1f && Mathf.Abs(o.transform.position.x) < 0.3f);

	[Fact]
	public void LogsAndLilliesCarryThePlayerAcrossAndBackToTheBank()
	{
		Play("Lilly River", "Log River", "Meadow", "Log River", "Log River", "Log River", "Log River", "Log River");
		foreach (GameObject rock in Engine.Live().Where(o => o.tag == "Obstacle" && o.transform.position.z == 3)) Object.Destroy(rock); // a bank clear to land on
		Do("w");
		Transform pad = Player.transform.parent;
		Assert.Equal("Lilly", pad.tag);
		Assert.True(Mathf.Abs(At.x) < 0.05f && Mathf.Abs(At.z - 1) < 0.05f); // at the pad's centre
		Engine.Run(0.1f);
		Assert.True(pad.position.y < -0.1f); // bobbing
		Assert.True(Until(() => LogAt(2)));
		Transform log = LogAt(2).transform;
		Do("w");
		Assert.Same(log, Player.transform.parent);
		Engine.Run(0.3f);
		Assert.Equal(0.5f, Mathf.Abs(Player.transform.localPosition.z), 2); // a half slot
		float x = At.x;
		Engine.Run(0.5f);
		Assert.NotEqual(x, At.x, 2); // riding, no key pressed
		Do("w");
		Assert.Null(Player.transform.parent);
		// The hop off snaps x to a whole tile, since the ride left the player between tiles.
		AssertAt(Mathf.Round(At.x), 0, 3); // on the bank's tile
		Assert.Equal("", Player.deathBy.text);
		Material lava = Engine.Live().First(o => o.tag == "River" && o.transform.position.z == 2).GetComponent<Renderer>().material;
		Assert.NotEqual(0, lava.GetTextureOffset("_MainTex").x); // scrolling with the logs
		Assert.True(log.forward.x * lava.GetTextureOffset("_MainTex").x > 0);
		TextureOffset[] flows = Engine.Live().Select(o => o.GetComponent<TextureOffset>()).Where(flow => flow).ToArray();
		Assert.True(flows.Any(flow => flow.scrollSpeed < 0) && flows.Any(flow => flow.scrollSpeed > 0));
		// Each offset equals the shared clock times that component's own speed, so rows that flow
		// opposite ways scroll apart.
		Assert.All(flows, flow => Assert.Equal(Time.time * flow.scrollSpeed, flow.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 4)); // each its own
	}

	[Fact]
	public void LavaKillsAndTheFlowCarriesOffTheEdge()
	{
		Play("Log River");
		Do("w", "wait 0.3"); // no log has come yet
		Assert.Equal("Death By Lava", Player.deathBy.text);
		Assert.True(At.y < -1); // sinking
		Assert.Equal(1, Master.deaths);
		Assert.Equal(30, Player.lavaDeath.effect.particleCount);
		Assert.Equal(1, Player.spirit.effect.particleCount);
		AudioSource voice = Player.GetComponent<AudioSource>();
		Assert.True(voice.clip == Player.lavaDeath.clip && voice.isPlaying);
		Do("wait 1.5");
		Assert.Equal("Deaths: 1", GameScene.master.stat_Deaths.textbox.text);

		Play("Log River");
		Assert.True(Until(() => LogAt(1)));
		GameObject log = LogAt(1);
		Do("w");
		Assert.True(Until(() => Player.deathBy.text != "", 8));
		Assert.Equal("Death By Lava Flow", Player.deathBy.text);
		// The death comes with the player beyond 4.5 from the centre, carried there by the log.
		Assert.True(Mathf.Abs(At.x) > 4.5f);
		Assert.True(Until(() => !log));
		Assert.Null(Player.transform.parent); // set free before the log went
	}
}
