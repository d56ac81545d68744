using UnityEngine;
using Xunit;
using static Game;

public class CharacterTests
{
	/// <summary>
	/// read anew on each use, so it follows the scene that Start rebuilds
	/// </summary>
	static CS_Camera Select => GameScene.characterSelect;

	[Fact]
	public void BrowseUnlockChooseAndPlayAsTheNewCharacter()
	{
		Start();
		// 20 rupees: enough for the character costing 10, not for the one costing 50
		PlayerPrefs.SetInt("Rupees", 20);
		Do("wait 0.1", "unlock", "characters"); // no unlock button on the main menu
		Assert.True(Select.gameObject.activeInHierarchy && Find("Character 0"));
		// with the select screen up, no camera tagged main is active
		Assert.False(Camera.main);
		Do("wait 1.5");
		Assert.Equal("Hopper", Select.characterTextbox.text);
		Assert.True(Select.selectUnlock.GetCurrentAnimatorStateInfo(0).IsName("ToSelect"));
		Do("a", "a", "d"); // keys stop at the first character: one press right from there shows the second
		Assert.Equal("5", Select.unlockCost.text);
		Do("a", "wait 1");
		Assert.True(Is("Left Arrow", "Disabled") && Is("Right Arrow", "Enabled"));
		Do("prev", "next"); // the disabled arrow does nothing
		Assert.Equal("??????", Select.characterTextbox.text);
		Assert.Equal("5", Select.unlockCost.text);
		Assert.True(Select.unlockButton.interactable);
		Do("wait 1");
		Assert.True(Is("Left Arrow", "Enabled"));
		for (int i = 0; i < 9; i++) Do("next");
		Assert.Equal("50", Select.unlockCost.text); // character 10 at position 22: 20 is skipped
		Assert.False(Select.unlockButton.interactable);
		Do("unlock", "choose");
		Assert.Equal(20, PlayerPrefs.GetInt("Rupees")); // too dear
		Assert.Equal(0, PlayerPrefs.GetInt("Character")); // and locked
		Do("swipe -200 0");
		Assert.Equal("55", Select.unlockCost.text); // swiped on to 11
		Do("a", "a");
		Assert.Equal("45", Select.unlockCost.text); // keys back to 9, over the gap
		for (int i = 0; i < 7; i++) Do("prev");
		Assert.Equal("10", Select.unlockCost.text);
		// taken before the unlock, so the check below reads these same bars
		Transform bars = Find("Gate 2").transform.Find("ArchDoor_Bars");
		Do("unlock");
		Assert.True(Find("Character 2").GetComponent<AudioSource>().isPlaying); // hopping
		// a second unlock while it hops; 20 - 10 leaves 10 only if the cost is taken once
		Do("wait 1", "unlock");
		Assert.Equal(10, PlayerPrefs.GetInt("Rupees")); // charged once
		Assert.Equal(1, PlayerPrefs.GetInt("Character_2"));
		Assert.Equal("Ember", Select.characterTextbox.text);
		Assert.Equal(2, bars.position.y, 2); // the gate opened
		Do("choose");
		Assert.Equal(2, PlayerPrefs.GetInt("Character"));
		Assert.Same(Select.characterInfo[2].portrait, Select.portrait.sprite);
		Do("back", "wait 1");
		Assert.False(Select.gameObject.activeInHierarchy);
		Assert.Same(Player.characters[2].material, Player.mesh.sharedMaterial);
		Assert.Same(Player.characters[2].mesh, Player.GetComponent<MeshFilter>().mesh);
		Do("wait 1", "w");
		AssertAt(0, 0, 1); // playing on as Ember
		Assert.Equal(5, Player.characters[2].groundEffect.particleCount);
	}
}
