/*
 * Checks what crosses the rows. A road monster moves at a speed from its category, faster while
 * more than 5 from the centre, and is removed past the far side. A leech stretches as it pulls
 * itself along, a slime steps and a turtle's shell sways. Dragon and wyrm rows show a warning
 * before their crossers. Play lays the rows, and the timing rests on Until and Engine.Run stepping
 * the fixed clock.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class TrafficTests
{
	/// <summary>
	/// Matches an instantiated copy by name and by exact row z; returns null when none is crossing
	/// there.
	/// </summary>
	static GameObject Crossing(string name, float z) => Engine.Live().FirstOrDefault(o => o.name == name + "(Clone)" && o.transform.position.z == z);

	[Fact]
	public void MonstersCrossAtTheirCategorySpeedAndGo()
	{
		Play("Road");
		GameObject monster = null;
		// Waits up to eight seconds per road for a monster that has an Obstacle on row 1; when
		// only leeches come, the road is laid anew, and the test fails on the fifth road without
		// one.
		for (int roads = 1; !Until(() => monster = Engine.Live().FirstOrDefault(o => o.tag == "Enemy" && o.transform.position.z == 1 && o.GetComponent<Obstacle>()), 8); roads++)
		{
			Assert.True(roads < 5, "no monster crossed");
			Row(1, "Road"); // leeches came, which go their own way (below): another road
		}
		Obstacle obstacle = monster.GetComponent<Obstacle>();
		// Picks the category whose first monster's name plus the clone suffix matches this
		// monster.
		SpeedCategory category = SpawnList.monsterCategories.First(c => c.monsters[0].name + "(Clone)" == monster.name);
		Assert.InRange(obstacle.speed, category.speedRange.min, category.speedRange.max);
		// xLimit times the sign of x is -7, so a monster starting on the right has limit -7 and
		// one starting on the left has +7.
		Assert.Equal(-7, obstacle.xLimit * Mathf.Abs(monster.transform.position.x) / monster.transform.position.x, 1); // bound for the other side
		float x = monster.transform.position.x;
		Engine.Step();
		Assert.Equal(obstacle.boostSpeed * Time.fixedDeltaTime, Mathf.Abs(monster.transform.position.x - x), 3); // boosted outside 5
		Assert.True(Until(() => Mathf.Abs(monster.transform.position.x) < 4));
		x = monster.transform.position.x;
		Engine.Step();
		Assert.Equal(obstacle.speed * Time.fixedDeltaTime, Mathf.Abs(monster.transform.position.x - x), 3);
		Assert.True(Until(() => !monster, 20)); // gone at the far side
	}

	[Fact]
	public void LeechesWalkersAndTurtlesMoveTheirWay()
	{
		Play();
		LeechMovement leech = Object.Instantiate(GameScene.prefabs["Leech"], new Vector3(-4, 0, 3), Quaternion.LookRotation(Vector3.right)).GetComponent<LeechMovement>();
		leech.speed = 4;
		leech.xLimit = 4;
		WalkingAnimation walker = Object.Instantiate(GameScene.prefabs["Slime"], new Vector3(4, 0, 4), Quaternion.LookRotation(Vector3.left)).GetComponent<WalkingAnimation>();
		Transform shell = Object.Instantiate(GameScene.prefabs["Turtle"], new Vector3(4, 0, 5), Quaternion.identity).transform.Find("Shell");
		// The trackers start beyond any value they will see, so the first step replaces them.
		float low = 2, high = 0, turnLow = 360, turnHigh = -360;
		int steps = 0;
		bool wasIdle = true;
		for (int i = 0; i < 150; i++)
		{
			Engine.Step();
			low = System.Math.Min(low, leech.transform.localScale.z);
			high = System.Math.Max(high, leech.transform.localScale.z);
			// A yaw above 180 is read as negative, so 350 becomes -10 and the sway can show both
			// signs.
			float turn = shell.localEulerAngles.y > 180 ? shell.localEulerAngles.y - 360 : shell.localEulerAngles.y;
			turnLow = System.Math.Min(turnLow, turn);
			turnHigh = System.Math.Max(turnHigh, turn);
			// A step is counted each time the idle pose goes from active to inactive.
			if (wasIdle && !walker.idle.activeInHierarchy) steps++;
			wasIdle = walker.idle.activeInHierarchy;
		}
		Assert.True(low < 0.7f && high > 1.1f, "stretching"); // between its scale range
		Assert.True(leech.transform.position.x > -3, "pulled forward");
		Assert.True(turnLow < -15 && turnHigh > 15, "turning");
		Assert.True(steps >= 2, "stepping");
		Assert.True(Until(() => !leech, 30));
	}

	[Fact]
	public void DragonsAndWyrmsComeAfterTheirWarnings()
	{
		Play("Dragon Row", "Wyrm Row");
		DragonWarning head = Engine.Live().First(o => o.name == "Dragon Head" && o.transform.position.z == 1).GetComponent<DragonWarning>();
		Assert.True(Until(() => head.eyes.activeInHierarchy));
		Assert.True(head.flame.emission.enabled);
		Assert.Equal(10, head.flameBurst.particleCount);
		Assert.True(head.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Crossing("Dragon", 1));
		Engine.Run(0.5f);
		Assert.Equal(-0.3f, head.jaw.localPosition.y, 2); // open
		Engine.Run(0.6f);
		Assert.False(head.eyes.activeInHierarchy || head.flame.emission.enabled); // for its active duration
		Engine.Run(0.5f);
		Assert.Equal(0, head.jaw.localPosition.y, 2);

		DragonWarning warning = Engine.Live().First(o => o.name == "Dragon Head" && o.transform.position.z == 2).GetComponent<DragonWarning>();
		GameObject first = null;
		// Until needs both the first wyrm present and the eyes dark, so the next warning is timed
		// from its start.
		Assert.True(Until(() => (first = Crossing("Wyrm", 2)) && !warning.eyes.activeInHierarchy)); // the first comes at once
		Assert.True(Until(() => warning.eyes.activeInHierarchy));
		float warned = Time.time;
		Assert.True(Until(() => Crossing("Wyrm", 2) is GameObject next && next != first));
		Assert.Equal(1.5f, Time.time - warned, 1); // warningLead before
		Assert.Equal(8, Crossing("Wyrm", 2).GetComponent<Obstacle>().speed);
	}
}
