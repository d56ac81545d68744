/*
 * Drives single game scripts in small scenes built by Load, then checks where they move their
 * objects, which materials and sounds they use, and what they print. Time only advances through
 * Engine.Run and Engine.Step, at 0.02 s a step, so Run(1) is 50 steps. Engine.frame is never reset
 * by a load, so Time.time carries on across tests; expectations and offsets that read Time.time
 * cancel this.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestScene;

public class AmbientTests
{
	[Fact]
	public void TransformerPingPongAndBatMoveTheirObjects()
	{
		Transformer spinner = null, mover = null;
		PingPong pingPong = null;
		Bat bat = null;
		Transform player = null;
		Load(() =>
		{
			spinner = Object("Spinner", Vector3.zero).AddComponent<Transformer>();
			spinner.transformType = TransformType.Rotation;
			spinner.change = new Vector3(0, 90, 0);
			mover = Object("Mover", Vector3.zero).AddComponent<Transformer>();
			mover.space = Space.Local;
			mover.change = new Vector3(0, 0, 2);
			// Turned 90 degrees about y, its local forward points along world x, so 2 units a
			// second in Space.Local moves it along x.
			mover.transform.rotation = Quaternion.Euler(0, 90, 0);
			pingPong = Object("PingPong", Vector3.zero).AddComponent<PingPong>();
			pingPong.speed = 1;
			pingPong.startPosition = new Vector3(-2, 0, 0);
			pingPong.endPosition = new Vector3(2, 0, 0);
			player = Object("Player", new Vector3(0, 0, 5)).transform;
			bat = Object("Bat", new Vector3(3, 1, 5), player).AddComponent<Bat>();
			bat.speed = 3;
			bat.rotationSpeed = 10;
			bat.waveSpeed = 1;
			bat.interval = 0.2f;
			bat.wingsFolded = Object("Folded", Vector3.zero, bat.transform);
			bat.wingsSpread = Object("Spread", Vector3.zero, bat.transform);
			bat.trailFolded = bat.wingsFolded.AddComponent<ParticleSystem>();
			bat.trailSpread = bat.wingsSpread.AddComponent<ParticleSystem>();
		});
		Engine.Run(1);
		// 90 degrees a second for one second of steps.
		Assert.Equal(90, spinner.transform.eulerAngles.y, 0);
		Assert.Equal(2, mover.transform.position.x, 1);
		// Computed from the current Time.time rather than from 1 s, because the clock did not
		// start at zero for this scene.
		Assert.Equal(Mathf.Lerp(-2, 2, (Mathf.Sin(Time.time) + 1) / 2), pingPong.transform.position.x, 1);
		// Made a child of the player above, the bat is expected to have left that parent.
		Assert.Null(bat.transform.parent);
		Assert.False(bat.wingsFolded.activeInHierarchy && bat.wingsSpread.activeInHierarchy);
		Vector3 before = bat.transform.position;
		Engine.Run(4);
		Assert.NotEqual(before, bat.transform.position);
		// After 4 more seconds the bat has moved but stays between 1 and 5 units from the player.
		Assert.InRange(Vector3.Distance(bat.transform.position, player.position), 1, 5);
	}

	[Fact]
	public void OscillateSwingsAndSoundsAtEachTurn()
	{
		Oscillate pendulum = null;
		Load(() =>
		{
			pendulum = Object("Pendulum", new Vector3(0, 0, 2)).AddComponent<Oscillate>();
			pendulum.speed = 2;
			pendulum.startAngle = new Vector3(0, 0, -60);
			pendulum.endAngle = new Vector3(0, 0, 60);
			// Cancels the running clock so the swing phase is the same whichever tests ran before.
			pendulum.offset = -Time.time; // it starts mid-swing
			// A short clip lets a sound end before the next turn, so each new start shows as
			// isPlaying going from false to true.
			Audio(pendulum.gameObject).clip.length = 0.1f;
		});
		// The pendulum at z 2 is within 10 of position 0, so it moves; at 50 it is out of range.
		Master.leadDistance = 10;
		Controller.position = 0;
		AudioSource audio = pendulum.GetComponent<AudioSource>();
		float low = 360, high = -360;
		int sounds = 0;
		// 160 steps are 3.2 s of game time.
		for (int i = 0; i < 160; i++) // a full period, pi s: both ends, and the turns between
		{
			bool playing = audio.isPlaying;
			Engine.Step();
			float z = pendulum.transform.localEulerAngles.z;
			// Euler z comes back in 0 to 360; folding above 180 turns 300 into -60 so the two ends
			// compare as signed angles.
			z = z > 180 ? z - 360 : z;
			low = Math.Min(low, z);
			high = Math.Max(high, z);
			if (!playing && audio.isPlaying)
			{
				sounds++;
				Assert.True(Math.Abs(z) > 55, $"sounded at {z}, not at a turn");
			}
		}
		Assert.True(low < -55 && high > 55, $"swung from {low} to {high}");
		Assert.Equal(2, sounds);
		Controller.position = 50; // out of the lead distance it stands still
		Quaternion held = pendulum.transform.rotation;
		Engine.Run(0.5f);
		Assert.Equal(held.eulerAngles, pendulum.transform.rotation.eulerAngles);
	}

	[Fact]
	public void InteriorWallFadesOnceThePlayerPassesAndComesBack()
	{
		InteriorWall wall = null;
		Renderer fadable = null, plain = null;
		Transform player = null;
		Load(() =>
		{
			player = Object("Player", Vector3.zero).transform;
			player.gameObject.tag = "Player";
			wall = Object("Wall", new Vector3(0, 0, 3)).AddComponent<InteriorWall>();
			wall.opaqueMaterial = new Material();
			wall.transparentMaterial = new Material { color = Color.red };
			fadable = Object("Bricks", new Vector3(0, 0, 3), wall.transform).AddComponent<MeshRenderer>();
			fadable.gameObject.tag = "Fadable";
			fadable.material = wall.opaqueMaterial;
			plain = Object("Floor", new Vector3(0, 0, 3), wall.transform).AddComponent<MeshRenderer>();
		});
		Engine.Run(0.5f);
		// With the player still in front, the renderer keeps the wall's shared opaque material.
		Assert.Same(wall.opaqueMaterial, fadable.sharedMaterial);
		player.position = new Vector3(0, 0, 4);
		Engine.Run(0.5f);
		Assert.Equal(Color.red, fadable.material.color); // its own instance of the transparent material
		Assert.InRange(fadable.material.GetFloat("_Alpha"), 0.3f, 0.7f);
		// The faded alpha lives on the renderer's own copy, not on the wall's shared transparent
		// material.
		Assert.Equal(0, wall.transparentMaterial.GetFloat("_Alpha")); // the shared one untouched
		// Only the child tagged Fadable is switched; the untagged one never gets a material.
		Assert.Null(plain.material);
		Engine.Run(1);
		Assert.Equal(0, fadable.material.GetFloat("_Alpha"));
		player.position = new Vector3(0, 0, 2);
		Engine.Run(0.5f);
		// Back in front of the wall, the alpha climbs again until the opaque material returns.
		Assert.InRange(fadable.material.GetFloat("_Alpha"), 0.3f, 0.7f); // fading back in
		Engine.Run(0.7f);
		Assert.Same(wall.opaqueMaterial, fadable.sharedMaterial);
	}

	[Fact]
	public void ArchDoorOpensWhenThePlayerEntersItsTrigger()
	{
		ArchDoor gate = null;
		Transform bars = null, player = null;
		Load(() =>
		{
			gate = Object("Gate", new Vector3(0, 0, 3)).AddComponent<ArchDoor>();
			gate.endHeight = 2;
			// The curve rises from 0 to 1 in 0.5 s, scaled by endHeight 2 for the bars.
			gate.yAnimation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
			gate.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			Audio(gate.gameObject);
			bars = Object("ArchDoor_Bars", new Vector3(0, 0, 3), gate.transform).transform;
			player = Object("Player", Vector3.zero).transform;
			player.gameObject.tag = "Player";
			player.gameObject.AddComponent<BoxCollider>();
			// The player carries a collider and a gravity-free Rigidbody so moving into the gate's
			// trigger box is reported to the gate.
			player.gameObject.AddComponent<Rigidbody>().useGravity = false;
		});
		Engine.Run(0.5f);
		Assert.Equal(0, bars.position.y);
		player.position = new Vector3(0, 0, 3);
		Engine.Run(1.2f);
		Assert.Equal(2, bars.position.y, 3);
		Assert.True(gate.GetComponent<AudioSource>().isPlaying);
		// After opening, the gate switches itself off.
		Assert.False(gate.enabled);
	}

	[Fact]
	public void PathfindingReachesItsEndPrintingTheOpenNodeCount()
	{
		Pathfinding path = null;
		string[] Search(Vector3 end)
		{
			var output = new StringWriter();
			TextWriter console = Console.Out;
			// Console output is captured to read the printed counts and always restored in
			// finally, even when an assertion fails.
			Console.SetOut(output);
			try
			{
				Load(() =>
				{
					path = Object("Pathfinding", Vector3.zero).AddComponent<Pathfinding>();
					path.start = Object("Start", Vector3.zero).transform;
					path.end = Object("End", end).transform;
					path.test = Object("Test", Vector3.zero).transform;
					path.interval = 0.1f;
				});
				Engine.Run(0.05f);
				// Two steps in, the test marker has moved one unit along x from the start.
				Assert.Equal(new Vector3(1, 0, 0), path.test.position);
				Engine.Run(1);
			}
			finally { Console.SetOut(console); }
			return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}
		// each open node adds its nearest free neighbour; one with none free adds nothing
		Assert.Equal(new[] { "2", "4", "8", "16", "28" }, Search(new Vector3(3, 0, 2)));
		Assert.Equal(path.end.position, path.test.position);
		// an end off the unit grid: the search stops at the node nearest to it, and no node is added twice
		Assert.Equal("2,4,8,16,28,44,64,88,116,148", string.Join(",", Search(new Vector3(6, 0, 4.4f))));
		Assert.Equal(new Vector3(6, 0, 4), path.test.position);
	}
}
