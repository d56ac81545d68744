/*
 * Plays short rows of blocks, presses keys and waits, then checks how the player died and what
 * that death showed and played. Until polls a condition for up to the given seconds. Each Play
 * starts a new run, so the death count reads 1 after every death.
 */
using UnityEngine;
using Xunit;
using static Game;

public class HazardTests
{
	[Fact]
	public void MonstersPendulumsAndFireKill()
	{
		Play("Meadow");
		GameObject slime = Object.Instantiate(GameScene.prefabs["Slime"], new Vector3(0, 0, 1), Quaternion.LookRotation(Vector3.right));
		// A slime with no speed stays on row 1, so a hop forward lands on it.
		slime.GetComponent<Obstacle>().speed = 0;
		Transform eye = Camera.main.transform;
		Assert.Equal(0, eye.position.x);
		Do("w");
		Assert.Equal("Death By Slime", Player.deathBy.text);
		Assert.Equal(0.01f, Player.transform.localScale.y); // squashed
		// A nonzero camera x after the death shows the shake.
		Assert.NotEqual(0, eye.position.x); // shaking
		Assert.Equal(20, Player.smashDeath.effect.particleCount);
		Assert.Equal(1, Player.spirit.effect.particleCount);
		Assert.Same(Player.smashDeath.clip, Player.GetComponent<AudioSource>().clip);
		Assert.Equal(1, Master.deaths);

		Play("Pendulum Row");
		Do("w");
		Assert.True(Until(() => Player.deathBy.text != "", 4));
		Assert.Equal("Death By Pendulum", Player.deathBy.text);
		Assert.False(Player.mesh.enabled);
		Assert.Equal(30, Player.pendulumDeath.effect.particleCount);
		Assert.True(Player.GetComponent<AudioSource>().isPlaying);

		Play("Fire Row");
		Do("w");
		ParticleSystem fire = Engine.Live().Find(o => o.tag == "Fire" && o.transform.position.z == 1).GetComponent<ParticleSystem>();
		Assert.True(Until(() => fire.emission.enabled, 5));
		// One step after the fire under row 1 is seen lit, the fire death must be reported.
		Engine.Step();
		Assert.Equal("Death By Fire", Player.deathBy.text);
		Assert.Equal(30, Player.fireDeath.effect.particleCount);
		Assert.Equal(1, Master.deaths);
	}

	[Fact]
	public void TheCameraFollowsAndTheHandSlamsAPlayerLeftBehind()
	{
		Play("Meadow", "Meadow", "Meadow", "Meadow", "Meadow", "Meadow");
		Transform eye = Camera.main.transform;
		Do("w", "w", "w", "w", "w", "w", "wait 1");
		Assert.InRange(eye.position.z, 1, 2.5f); // following the player to row 6, four rows behind or more
		float z = eye.position.z;
		Do("wait 1");
		// The camera keeps creeping forward even with the player standing still.
		Assert.True(eye.position.z - z > 0.3f, Player.deathBy.text + " " + At + " " + eye.position); // creeping forward
		// Left far enough behind, the player goes off screen and the hand kills them.
		Assert.True(Until(() => Controller.offScreen, 15));
		Assert.True(Until(() => Player.deathBy.text != "", 1));
		Assert.Equal("Death By Hand", Player.deathBy.text);
		Assert.Equal(1, Master.deaths);
	}
}
