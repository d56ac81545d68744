// The start: builds the game's scene, runs the stand-in engine's loop, and reads typed commands, one a
// line, pressing what a player would press, then prints what the player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		// A seed in the first argument makes the random draws repeat from run to run. It is parsed
		// outside the try, so a seed that is not a number ends the program.
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Start();
		Console.WriteLine(Status());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A blank line has no words, so words[0] in Command would throw.
			if (line.Trim() == "") continue;
			try { Console.WriteLine(Command(line)); }
			catch (FormatException) { Console.WriteLine("bad command: " + line); } // a number missing or not a number
		}
	}

	public static void Start()
	{
		GameScene.Register();
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// With the invariant culture, "0.5" parses the same whatever the machine's locale. A missing
	/// word arrives as null and becomes "", which throws FormatException and is printed as a bad
	/// command.
	/// </summary>
	static float Number(string text) => float.Parse(text ?? "", CultureInfo.InvariantCulture);

	// runs one command; returns what the player sees after it
	public static string Command(string line)
	{
		// Runs of spaces give no empty words, so "swipe  10 0" still reads 10 as dx.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "w": Hop("Vertical", 1); break;
			case "s": Hop("Vertical", -1); break;
			case "d": Hop("Horizontal", 1); break;
			case "a": Hop("Horizontal", -1); break;
			case "tap": Swipe(0, 0); break;
			case "swipe": Swipe(Number(words.ElementAtOrDefault(1)), Number(words.ElementAtOrDefault(2))); break;
			case "wait": Engine.Run(Number(words.ElementAtOrDefault(1))); break;
			// the play button also runs the scene's "Play" transition (7): the Main Menu out, the HUD in
			case "play": Click(() => { GameScene.buttons.StartGame(); GameScene.buttons.UITransition(7); }); break;
			case "retry": Click(() => { GameScene.buttons.RetryButton(1); GameScene.music.FadeOut(); }); break;
			// the revive button stands on the revive offer, up while its countdown runs
			case "revive": Click(() => { if (Master.transition == 1) { GameScene.buttons.ReviveButton(); GameScene.master.Revived(); } }); break;
			// the skip button stands there too, and also runs the skip transition
			case "skip": Click(() => { if (Master.transition == 1) { GameScene.buttons.SkipCountDown(); GameScene.buttons.UITransition(GameScene.master.skipTransition); } }); break;
			// A missing or non-numeric index throws inside the handler, which happens before the
			// step, so nothing moves.
			case "ui": Click(() => GameScene.buttons.UITransition(int.Parse(words.ElementAtOrDefault(1) ?? ""))); break;
			case "characters": Click(() => GameScene.buttons.ToCS_Camera()); break;
			case "back": Click(() => GameScene.buttons.ToMainCamera()); break;
			// an arrow answers unless it is in its "Disabled" state
			case "next": Click(() => { if (!Showing(GameScene.characterSelect.rightArrow, "Disabled")) GameScene.characterSelect.Move(2); }); break;
			case "prev": Click(() => { if (!Showing(GameScene.characterSelect.leftArrow, "Disabled")) GameScene.characterSelect.Move(-2); }); break;
			// the unlock button stands on the unlock panel, and answers only when interactable
			case "unlock": Click(() => { if (Showing(GameScene.characterSelect.selectUnlock, "ToUnlock") && GameScene.characterSelect.unlockButton.interactable) GameScene.characterSelect.UnlockCharacter(); }); break;
			// the select button stands on the select panel, shown for an unlocked character
			case "choose": Click(() => { if (Showing(GameScene.characterSelect.selectUnlock, "ToSelect")) GameScene.characterSelect.SelectCharacter(); }); break;
			// look takes no step: the list and the status both describe the same moment.
			case "look": return Look() + Status();
			default: return "unknown command: " + words[0];
		}
		return Status();
	}

	static bool Showing(Animator panel, string state) => panel.GetCurrentAnimatorStateInfo(0).IsName(state);

	// a UI button: its handler runs, then one step
	static void Click(Action handler)
	{
		handler();
		Engine.Step();
	}

	// a key pressed for a step and released, then the loop runs until the hop ends
	static void Hop(string button, float axis)
	{
		Input.Press(button, axis);
		Engine.Step();
		Input.Release(button);
		Engine.Step();
		// The extra 0.1 s lets the hop finish before the status is read.
		Engine.Run(GameScene.player.moveDuration + 0.1f);
	}

	// a touch at the screen's centre, ending dx, dy pixels away
	static void Swipe(float dx, float dy)
	{
		// Integer division: a width of 801 puts the centre at 400.
		var centre = new Vector2(Screen.width / 2, Screen.height / 2);
		var end = centre + new Vector2(dx, dy);
		Input.Touch(TouchPhase.Began, centre);
		Engine.Step();
		Input.Touch(TouchPhase.Moved, end);
		Engine.Step();
		Input.Touch(TouchPhase.Ended, end);
		Engine.Step();
		Engine.Run(GameScene.player.moveDuration + 0.1f);
	}

	public static string Status()
	{
		Master master = GameScene.master;
		// A missing key gives 0, the first character.
		int character = PlayerPrefs.GetInt("Character");
		return $"t={Time.time:0.00} player={GameScene.player.transform.position} distance={master.distance.textbox.text} rupees={master.totalRupees.textbox.text}"
			+ $" deathBy=\"{GameScene.player.deathBy.text}\" countdown=\"{master.countdown.text}\""
			+ $" stats=\"{master.stat_Deaths.textbox.text}|{master.stat_Rupees.textbox.text}|{master.stat_Distance.textbox.text}\""
			+ $" character={character} {GameScene.player.characters[character].name}";
	}

	// the live objects within three rows of the player that can be touched or are tagged
	static string Look()
	{
		float z = GameScene.player.transform.position.z;
		// A row is one unit of z, so three rows means a distance of at most 3.
		return string.Concat(Engine.Live()
			.Where(o => (o.GetComponent<Collider>() || o.tag != "Untagged") && Math.Abs(o.transform.position.z - z) <= 3)
			.OrderBy(o => o.transform.position.z).ThenBy(o => o.transform.position.x)
			.Select(o => $"  {o.name} [{o.tag}] {o.transform.position}\n"));
	}
}
