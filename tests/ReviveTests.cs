/*
 * Drives a run into lava and checks the game-over flow. A revive panel opens with a seven-second
 * countdown. A paid revive puts the player back on the last safe tile with a spell of
 * invincibility. When the countdown ends, is skipped or cannot be paid for, the stats panel
 * follows instead.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ReviveTests
{
	static Master Master => GameScene.master;

	[Fact]
	public void GameOverOffersARevivePaidInRupees()
	{
		Play("Log River", "Meadow");
		// Fifteen rupees leave five after the revive, so a revive costs ten; the second test shows
		// that ten is enough and nine is not.
		PlayerPrefs.SetInt("Rupees", 15);
		PlayerPrefs.SetInt("Distance", 30);
		Do("w", "wait 0.5");
		Assert.Equal("Death By Lava", Player.deathBy.text);
		// The stats stay blank right after death and are filled within a further 0.6 seconds.
		Assert.Equal("", Master.stat_Deaths.textbox.text);
		Do("wait 0.6");
		Assert.Equal("Deaths: 1|Rupees: 0|Distance: 1", Master.stat_Deaths.textbox.text + "|" + Master.stat_Rupees.textbox.text + "|" + Master.stat_Distance.textbox.text);
		Assert.Equal(30, PlayerPrefs.GetInt("Distance")); // the best kept
		Assert.True(Is("Revive Panel", "In"));
		Assert.Equal("7", Master.countdown.text);
		Assert.Equal(Color.yellow, Master.countdown.color);
		GameObject slime = Object.Instantiate(GameScene.prefabs["Slime"], Vector3.zero, Quaternion.identity);
		slime.GetComponent<Obstacle>().speed = 0;
		Do("revive");
		Assert.True(Is("Revive Panel", "Out"));
		AssertAt(0, 0, 0); // the last safe tile
		Do("wait 1.6");
		Assert.False(slime); // cleared
		Assert.False(Master.gameOver);
		Assert.Equal(5, PlayerPrefs.GetInt("Rupees"));
		Assert.Equal("0", Master.distance.textbox.text);
		Assert.Same(Player.invincibleMaterial, Player.mesh.sharedMaterial);
		Assert.False(Player.GetComponent<Collider>().enabled);
		Do("wait 2");
		Assert.True(Player.GetComponent<Collider>().enabled);
		Assert.NotSame(Player.invincibleMaterial, Player.mesh.sharedMaterial);
		Do("d");
		AssertAt(1, 0, 0); // play goes on
		Assert.Equal("7", Master.countdown.text); // no countdown after the revive
	}

	[Fact]
	public void TheCountdownRunsOutOrIsSkippedAndWithoutRupeesTheStatsShow()
	{
		Play("Log River");
		PlayerPrefs.SetInt("Rupees", 10);
		Do("w", "wait 4.6");
		Assert.Equal("4", Master.countdown.text);
		// The colour moves from red toward yellow by the seconds left over seven: with 4 left it
		// sits 4/7 of the way from red.
		Assert.Equal(Color.Lerp(Color.red, Color.yellow, 4 / 7f), Master.countdown.color);
		Do("wait 3.8");
		Assert.Equal("0", Master.countdown.text);
		Assert.Equal(Color.red, Master.countdown.color);
		Assert.True(Is("Revive Panel", "Out") && Is("Stats Panel", "In")); // the skip transition

		Play("Log River");
		PlayerPrefs.SetInt("Rupees", 10);
		Do("w", "wait 2.6", "skip", "wait 2");
		Assert.Equal("6", Master.countdown.text); // stopped
		Assert.True(Is("Revive Panel", "Out") && Is("Stats Panel", "In"));

		Play("Log River");
		PlayerPrefs.SetInt("Rupees", 9);
		Do("skip", "w", "wait 1.5", "revive"); // no skip button in play
		Assert.True(Is("Stats Panel", "In") && Is("Revive Panel", "Idle"));
		Assert.True(Master.gameOver); // no revive offered
		Assert.Equal("", Master.countdown.text);
		// The run's single row beats the empty stored best, so 1 is saved.
		Assert.Equal(1, PlayerPrefs.GetInt("Distance"));
	}
}
