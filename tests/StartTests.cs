using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
	[Fact]
	public void PlayStartsTheGameAndKeysAndTouchesHopOneTile()
	{
		Start();
		// a first start marks FirstTime and unlocks character 0 only
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal(1, PlayerPrefs.GetInt("Character_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("Character_1"));
		Do("w");
		AssertAt(0, 0, 0); // before play, keys do nothing
		Do("play", "wait 0.5", "w");
		AssertAt(0, 0, 0); // the start waits a second for the characters to switch
		Do("wait 0.5", "w");
		AssertAt(0, 0, 1);
		Do("w", "a", "a"); // a rock stands at (-2, 2) in the first tutorial block
		AssertAt(-1, 0, 2);
		Do("s", "d", "d", "d", "d", "d", "d", "d");
		// seven steps right from -1 would reach 6; the player is held at 4
		AssertAt(4, 0, 1); // and no further than x 4
		Do("tap", "swipe -300 0", "swipe 0 -300", "swipe 300 0");
		AssertAt(4, 0, 1);
		// the player stands on row 1 but has reached row 2
		Assert.Equal("2", GameScene.master.distance.textbox.text); // the furthest row counts
		// held for one step only, then released
		Input.Press("Vertical", 1);
		Engine.Step();
		Input.Release("Vertical");
		Engine.Run(0.1f);
		Input.Press("Vertical", 1); // pressed mid-hop: played after it
		Engine.Step();
		Input.Release("Vertical");
		// after a second both hops are done: row 1 to row 3
		Engine.Run(1);
		AssertAt(4, 0, 3);
		Assert.Equal("3", GameScene.master.distance.textbox.text);
		Do("w");
		Assert.Equal(-0.1f, At.y, 2); // a road row: the second tutorial block begins at z 4
	}

	[Fact]
	public void TransitionsRetryAndMusic()
	{
		Start();
		Assert.True(Is("Main Menu", "In"));
		Do("play", "wait 0.3");
		Assert.True(Is("Main Menu", "Out") && Is("HUD", "In"));
		AudioSource music = GameScene.music.GetComponent<AudioSource>(), click = GameScene.buttons.GetComponent<AudioSource>();
		Assert.Same(GameScene.music.loop, music.clip);
		Assert.True(music.loop && music.isPlaying);
		Do("wait 5", "w", "w");
		// set mid-run; the retry shows it (the 7 below)
		PlayerPrefs.SetInt("Rupees", 7);
		Assert.False(click.isPlaying);
		Do("retry");
		Assert.True(click.isPlaying); // the retry button's own sound
		Assert.True(Is("HUD", "Out") && Is("Fade", "In"));
		Assert.True(music.volume > 0.19f); // eased to its level
		Do("wait 0.5");
		Assert.True(music.volume < 0.15f); // fading out
		Do("wait 3");
		AssertAt(0, 0, 0);
		Assert.Equal("0", GameScene.master.distance.textbox.text);
		Assert.Equal("7", GameScene.master.totalRupees.textbox.text);
		Assert.True(Is("Fade", "Retry") && Is("Main Menu", "In"));
		Do("w");
		AssertAt(0, 0, 0); // a fresh run waits for play
	}
}
