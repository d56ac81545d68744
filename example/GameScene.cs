// The host's part: builds scene 0 of the game in code, every script where the game uses it, with blank
// placeholders for meshes, materials, sprites and clips. No game rule lives here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScene
{
	const int Ground = 8; // the layer of what can be stood on: the scripts' raycasts use the mask 256

	// the scene's parts that the host's commands reach, set anew each time the scene is built
	public static Controller player;
	public static Master master;
	public static Buttons buttons;
	public static Music music;
	public static CS_Camera characterSelect;
	/// <summary>
	/// Filled by Prefab and handed in full to Engine.Prefab at the end of Build. Keys are
	/// GameObject names, so a second object with the same name would replace the first.
	/// </summary>
	public static Dictionary<string, GameObject> prefabs;

	/// <summary>
	/// Only registers Build under scene index 0. The static fields above stay unset until Build
	/// runs.
	/// </summary>
	public static void Register() => SceneManager.Register(0, Build);

	/// <summary>
	/// at becomes the local position, so for a child it is an offset from the parent. The defaults
	/// give an untagged object on layer 0, which is outside the Ground mask.
	/// </summary>
	static GameObject Obj(string name, Vector3 at, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		var go = new GameObject(name, parent) { tag = tag, layer = layer };
		go.transform.localPosition = at;
		return go;
	}

	/// <summary>
	/// Objects made this way are always untagged and on layer 0. Callers set a tag afterwards where
	/// one is needed, as the fire nozzle's flame does.
	/// </summary>
	static T Add<T>(string name, Vector3 at, Transform parent = null) where T : Component, new() => Obj(name, at, parent).AddComponent<T>();

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	/// <summary>
	/// Each clip is a separate blank clip half a second long. Clips(1)[0] is how a single clip is
	/// taken throughout Build.
	/// </summary>
	static AudioClip[] Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClip { length = 0.5f }).ToArray();

	static AudioSource Audio(Component on) => Audio(on.gameObject);

	/// <summary>
	/// Every call adds another AudioSource to the object, carrying its own blank clip. Build calls
	/// it once per object.
	/// </summary>
	static AudioSource Audio(GameObject on)
	{
		AudioSource audio = on.AddComponent<AudioSource>();
		audio.clip = Clips(1)[0];
		return audio;
	}

	/// <summary>
	/// Gives the object a blank mesh and a fresh material of its own. The interior's Bricks replace
	/// that material afterwards with the room's shared opaque one.
	/// </summary>
	static MeshRenderer Renderer(GameObject go)
	{
		go.AddComponent<MeshFilter>().mesh = new Mesh();
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.material = new Material();
		return renderer;
	}

	/// <summary>
	/// The system is a child at its parent's origin. Emission is off unless asked for; only the
	/// aura's Sparks and the hand's Palm Pulse start on.
	/// </summary>
	static ParticleSystem Particles(string name, Transform parent, bool emitting = false)
	{
		ParticleSystem particles = Add<ParticleSystem>(name, Vector3.zero, parent);
		particles.emissionEnabled = emitting;
		return particles;
	}

	/// <summary>
	/// The particle object gets its own AudioSource. The Effect also holds a second, separate blank
	/// clip at full volume.
	/// </summary>
	static Effect Effect(string name, Transform parent)
	{
		ParticleSystem particles = Particles(name, parent);
		Audio(particles);
		return new Effect { effect = particles, clip = Clips(1)[0], volume = 1 };
	}

	/// <summary>
	/// Arguments are read as time, value pairs. For example, Curve(0, 0, 0.3f, -0.5f, 0.8f, 0)
	/// gives keys (0,0), (0.3,-0.5) and (0.8,0). With an odd count the last number is dropped,
	/// because Length / 2 truncates.
	/// </summary>
	static AnimationCurve Curve(params float[] timeValues) =>
		new AnimationCurve(Enumerable.Range(0, timeValues.Length / 2).Select(i => new Keyframe(timeValues[2 * i], timeValues[2 * i + 1])).ToArray());

	static MinMax Range(float min, float max) => new MinMax { min = min, max = max };

	/// <summary>
	/// Stores the object under its name and returns the same object, so a call can wrap Obj inline.
	/// </summary>
	static GameObject Prefab(GameObject go) => prefabs[go.name] = go;

	// a level block: its rows at local z 0.5, 1.5, ..., so that LevelGenerator's pivot at count + 0.5 puts its first row at count + 1
	static Transform Block(string name, int depth)
	{
		GameObject block = Prefab(Obj(name, Vector3.zero));
		// Each depth equals the number of rows that Build adds to that block: 3 for Tutorial Hop
		// (rows 0 to 2), 2 for Tutorial Road, and 1 for every other block.
		block.AddComponent<RecycleBlock>().depth = depth;
		return block.transform;
	}

	static GameObject Row(Transform block, string tag, int row = 0)
	{
		// Row n sits at local z n + 0.5; for example, row 2 is at z 2.5. The row object is named
		// and tagged by its ground kind (Grass, Road or River) and lies on the Ground layer.
		GameObject ground = Obj(tag, V(0, 0, row + 0.5f), block, tag, Ground);
		// The collider is 11 wide, so it spans x -5.5 to 5.5. Its centre at y -0.7 with height 1
		// puts its top face at y -0.2.
		Box(ground, V(11, 1, 1), V(0, -0.7f, 0));
		Renderer(ground);
		return ground;
	}

	static GameObject Rock(Transform parent, float x, float z = 0.5f)
	{
		// The default z of 0.5 is the centre of a one-row block. Trees, walls and the chest base
		// reuse this and only rename it, so they keep the Obstacle tag and the Ground layer.
		GameObject rock = Obj("Rock", V(x, 0, z), parent, "Obstacle", Ground);
		// At 0.9 wide, neighbouring rocks one unit apart still leave a 0.1 gap between their
		// colliders.
		Box(rock, V(0.9f, 1, 0.9f), V(0, 0.5f, 0));
		Renderer(rock);
		return rock;
	}

	static Spawner Spawner(GameObject row, SpawnType type, float y)
	{
		// A row sits at local z 0.5, so this child at -0.5 lands on the block's own z 0. Every
		// spawner made here gets the same travelArea of 7.
		Spawner spawner = Add<Spawner>("Spawner", V(0, 0, -0.5f), row.transform);
		spawner.spawnType = type;
		spawner.spawnPointY = y;
		spawner.travelArea = 7;
		return spawner;
	}

	static ArchDoor Gate(string name, Vector3 at, Transform parent)
	{
		// The door rises along a straight 0-to-1 curve to an endHeight of 2. Bars are an empty
		// child.
		ArchDoor gate = Add<ArchDoor>(name, at, parent);
		gate.endHeight = 2;
		gate.yAnimation = Curve(0, 0, 1, 1);
		Audio(gate);
		Obj("ArchDoor_Bars", Vector3.zero, gate.transform);
		return gate;
	}

	/// <summary>
	/// Monsters are prefabs tagged Enemy, with an Alias equal to their name. Only a positive
	/// boostSpeed adds an Obstacle, so the Leech, built with the default 0, has none.
	/// </summary>
	static GameObject Monster(string name, float boostSpeed = 0)
	{
		GameObject monster = Prefab(Obj(name, Vector3.zero, null, "Enemy"));
		monster.AddComponent<Alias>().alias = name;
		Box(monster, V(0.8f, 0.8f, 0.8f), V(0, 0.4f, 0));
		Audio(monster);
		Renderer(monster);
		if (boostSpeed > 0) monster.AddComponent<Obstacle>().boostSpeed = boostSpeed;
		return monster;
	}

	/// <summary>
	/// Rupees carry a trigger collider rather than a solid one. The spinning visual is the child
	/// named Gem; Build later finds it by that name on the red rupee.
	/// </summary>
	static GameObject Rupee(string name, int value)
	{
		GameObject rupee = Prefab(Obj(name, Vector3.zero));
		Box(rupee, V(0.5f, 0.6f, 0.5f), Vector3.zero, true);
		Audio(rupee);
		Collectible collectible = rupee.AddComponent<Collectible>();
		collectible.value = value;
		collectible.rupeeChild = Obj("Gem", Vector3.zero, rupee.transform);
		Renderer(collectible.rupeeChild);
		Transformer spin = collectible.rupeeChild.AddComponent<Transformer>();
		spin.transformType = TransformType.Rotation;
		spin.change = V(0, 90, 0);
		collectible.collectEffect = Particles("Sparkle", rupee.transform);
		collectible.myAnimator = rupee.AddComponent<Animator>();
		collectible.clips = Clips(2);
		return rupee;
	}

	static RupeeChance Chance(GameObject rupee, float chance) => new RupeeChance { rupee = rupee, chance = chance };

	static SpeedCategory Category(string name, float chance, float scroll, MinMax speed, MinMax interval, GameObject monster) =>
		new SpeedCategory { name = name, chance = chance, textureScrollSpeed = scroll, speedRange = speed, spawnInterval = interval, monsters = new[] { monster } };

	/// <summary>
	/// Called with x -5.5 and 5.5, which are the two ends of an 11-wide row. The eyes start hidden,
	/// and both flame systems start with emission off.
	/// </summary>
	static DragonWarning Warning(Transform row, float x)
	{
		DragonWarning warning = Add<DragonWarning>("Dragon Head", V(x, 0, 0), row);
		warning.eyes = Obj("Eyes", V(0, 0.6f, 0), warning.transform);
		warning.eyes.SetActive(false);
		warning.flame = Particles("Flame", warning.transform);
		warning.flameBurst = Particles("Flame Burst", warning.transform);
		warning.burstCount = 10;
		warning.jaw = Obj("Jaw", Vector3.zero, warning.transform).transform;
		warning.openPosition = V(0, -0.3f, 0);
		warning.activeDuration = 1;
		Audio(warning);
		return warning;
	}

	static Bat Bat(Vector3 at, Transform parent)
	{
		Bat bat = Add<Bat>("Bat", at, parent);
		bat.speed = 3;
		bat.rotationSpeed = 5;
		bat.waveSpeed = 1.5f;
		bat.interval = 0.3f;
		bat.wingsFolded = Obj("Wings Folded", Vector3.zero, bat.transform);
		bat.wingsSpread = Obj("Wings Spread", Vector3.zero, bat.transform);
		// Each trail hangs under its wing object, so it is shown or hidden along with that wing
		// state.
		bat.trailFolded = Particles("Trail Folded", bat.wingsFolded.transform);
		bat.trailSpread = Particles("Trail Spread", bat.wingsSpread.transform);
		return bat;
	}

	/// <summary>
	/// Each tuple becomes one AnimationPair, kept in the given order. The transition's position in
	/// the transitions array is the index that UITransitions, Master and Buttons are given.
	/// </summary>
	static Transition Transition(string name, params (Animator animator, AnimationState state, float delay)[] pairs) =>
		new Transition { name = name, animationPairs = pairs.Select(p => new AnimationPair { animator = p.animator, state = p.state, delay = p.delay }).ToArray() };

	/// <summary>
	/// Split on single spaces, this gives 30 names. The character loop reads names[0] to names[29],
	/// so fewer names would run past the end.
	/// </summary>
	const string Names = "Hopper Pip Ember Moss Bolt Cinder Quill Tully Nox Fern Gale Rook Sable Wisp Brine Flint Juniper Koi Lumen Mote Nettle Onyx Pyre Rune Sprig Thistle Umber Vesper Wren Zephyr";

	public static void Build()
	{
		// A fresh dictionary is needed because the final loop hands over everything in it. Keeping
		// the old one would hand an earlier build's objects over again.
		prefabs = new Dictionary<string, GameObject>();

		// the UI: texts, the portrait, the unlock button, and the animators that the transitions play
		Transform canvas = Obj("Canvas", Vector3.zero).transform;
		// Each panel is its own Animator under the canvas and enters its state at once. Panels
		// start in Idle unless another state is given; the two arrows start In.
		Animator Panel(string name, string state = "Idle")
		{
			Animator panel = Add<Animator>(name, Vector3.zero, canvas);
			panel.CrossFade(state, 0);
			return panel;
		}
		Text Label(string name) => Add<Text>(name, Vector3.zero, canvas);
		TextBox Stat(string name, string prefix) => new TextBox { textbox = Label(name), prefix = prefix, suffix = "" };
		// These five panels are the animators that the transitions below play.
		Animator mainMenu = Panel("Main Menu"), hud = Panel("HUD"), revivePanel = Panel("Revive Panel"), statsPanel = Panel("Stats Panel"), fade = Panel("Fade");

		// the player, its effects and its 30 characters
		GameObject body = Obj("Player", Vector3.zero, null, "Player");
		// Gravity is off on the player body.
		body.AddComponent<Rigidbody>().useGravity = false;
		Box(body, V(0.8f, 0.8f, 0.8f), V(0, 0.4f, 0));
		Audio(body);
		player = body.AddComponent<Controller>();
		player.moveDuration = 0.3f;
		player.jumpArc = 0.5f;
		player.deadSpace = 0.05f;
		player.mesh = Renderer(body);
		player.lavaDeath = Effect("Lava Death", body.transform);
		player.fireDeath = Effect("Fire Death", body.transform);
		player.pendulumDeath = Effect("Pendulum Death", body.transform);
		player.smashDeath = Effect("Smash Death", body.transform);
		player.spirit = Effect("Spirit", body.transform);
		player.revive_soul = Effect("Revive Soul", body.transform);
		player.revive_energy = Effect("Revive Energy", body.transform);
		player.invincibleMaterial = new Material();
		player.hopClips = Clips(3);
		player.deathBy = Label("Death By");
		ParticleSystem trail = Particles("Trail", body.transform);
		// rotation3D is set on the trail's MeshParticleRotation.
		trail.gameObject.AddComponent<MeshParticleRotation>().rotation3D = true;
		ParticleSystem dust = Particles("Dust", body.transform);
		// The aura has no parent; MatchZ ties it to the body instead. It starts inactive, while
		// its Sparks are already set to emit.
		GameObject aura = Obj("Aura", Vector3.zero);
		aura.AddComponent<MatchZ>().target = body.transform;
		Particles("Sparks", aura.transform, true);
		aura.SetActive(false);
		string[] names = Names.Split(' ');
		// Effects come from the index. For example, i = 8 gives 8 % 3 = 2, so dust, and 8 % 5 = 3,
		// so the aura as well, while i = 0 gets none. Each character with an effect shares the
		// single trail, dust or aura object built above.
		player.characters = names.Select((name, i) => new Character
		{
			name = name, mesh = new Mesh(), material = new Material(), groundEmitCount = 5,
			movementEffect = i % 3 == 1 ? trail : null, groundEffect = i % 3 == 2 ? dust : null, constantEffect = i % 5 == 3 ? aura : null,
		}).ToArray();

		// the game camera, and the hand that slams a player left behind
		GameObject eye = Obj("Main Camera", V(0, 7, -4), null, "MainCamera");
		// The camera sits 7 up and 4 back, pitched 55 degrees down.
		eye.transform.rotation = Quaternion.Euler(55, 0, 0);
		Camera gameCamera = eye.AddComponent<Camera>();
		eye.AddComponent<Wireframe>();
		CameraMovement follow = eye.AddComponent<CameraMovement>();
		follow.movementSpeed = 4;
		follow.idleSpeed = 0.4f;
		follow.trailDistance = 4;
		follow.xClamp = Range(-2, 2);
		follow.shakeMagnitude = 0.6f;
		follow.shakeFrequency = 15;
		follow.shakeDuration = 0.5f;
		// The slam dips to -0.5 at 0.3 and comes back to 0 at 0.8.
		follow.slamAnimation = Curve(0, 0, 0.3f, -0.5f, 0.8f, 0);
		// The hand starts 8 above the origin and is tagged Enemy with the alias Hand.
		GameObject palm = Obj("Hand", V(0, 8, 0), null, "Enemy");
		palm.AddComponent<Alias>().alias = "Hand";
		Box(palm, V(1, 0.5f, 1), V(0, 0.25f, 0));
		// The chained assignment puts the same Hand component on follow.hand and in the local
		// variable.
		Hand hand = follow.hand = palm.AddComponent<Hand>();
		hand.palm = Obj("Palm", Vector3.zero, palm.transform);
		hand.palm_Pulse = Particles("Palm Pulse", hand.palm.transform, true);
		hand.open = Obj("Open", Vector3.zero, palm.transform);
		hand.open_Pulse = Particles("Open Pulse", hand.open.transform);
		// Only the closed palm shows at first; its pulse emits and the open pulse does not.
		hand.open.SetActive(false);
		hand.slamDuration = 0.3f;
		hand.puaseDuration = 0.5f;
		hand.upDuration = 0.5f;

		// the character select: its camera, and a model and a gate for each character, away from the level
		GameObject selectBlock = Obj("Character Select", V(100, 0, 0));
		GameObject selectEye = Obj("Character Camera", V(100, 3, -5));
		selectEye.AddComponent<Camera>();
		characterSelect = selectEye.AddComponent<CS_Camera>();
		// The character select camera gets a localRange of 0 to 31.
		characterSelect.localRange = Range(0, 31);
		characterSelect.sensitivity = 0.01f;
		characterSelect.speed = 5;
		characterSelect.portrait = Add<Image>("Portrait", Vector3.zero, canvas);
		characterSelect.characterTextbox = Label("Character Name");
		characterSelect.unlockCost = Label("Unlock Cost");
		characterSelect.selectUnlock = Panel("Select Unlock");
		characterSelect.controller = player;
		characterSelect.unlockButton = Add<Button>("Unlock Button", Vector3.zero, canvas);
		characterSelect.leftArrow = Panel("Left Arrow", "In");
		characterSelect.rightArrow = Panel("Right Arrow", "In");
		characterSelect.characterInfo = new CharacterInfo[30];
		// z skips 20 and 42. Because the skip changes the loop variable itself, every later model
		// moves along as well. Characters 0 to 9 sit at 0 to 18, 10 to 19 at 22 to 40, and 20 to
		// 29 at 44 to 62.
		for (int i = 0, z = 0; i < 30; i++, z += 2)
		{
			if (z == 20 || z == 42) z += 2;
			// Models are children of the select block, so x 100 puts them away from the level.
			RandomHopping model = Add<RandomHopping>("Character " + i, V(0, 0, z), selectBlock.transform);
			Audio(model);
			model.intervalRange = Range(1, 3);
			model.height = Curve(0, 0, 0.2f, 0.5f, 0.4f, 0);
			model.scale = Curve(0, 1, 0.2f, 1.2f, 0.4f, 1);
			model.duration = 0.4f;
			model.rotationSpeed = V(0, 30, 0);
			model.hopClips = Clips(2);
			// Costs run 5 apiece from 0 for the first character to 145 for the last. localPosition
			// records the same z the model was placed at.
			characterSelect.characterInfo[i] = new CharacterInfo
			{
				name = names[i], portrait = new Sprite(), cost = 5 * i, localPosition = z, hopping = model,
				gate = Gate("Gate " + i, V(0, 0, z - 0.6f), selectBlock.transform),
			};
		}
		// The block is built and then deactivated; Buttons keeps a reference to it.
		selectBlock.SetActive(false);

		// the game object: Master, the UI transitions, the spawn categories and the music; the buttons apart, with their own sound
		GameObject game = Obj("Game", Vector3.zero);
		// This AudioSource is added directly, so unlike those made by Audio it has no clip.
		game.AddComponent<AudioSource>();
		UITransitions transitions = game.AddComponent<UITransitions>();
		transitions.autoStart = true;
		transitions.startTransition = 0;
		transitions.retryTransition = 1;
		// Indices are 0 Start, 1 Retry, 2 Reset, 3 Revive Offer, 4 Stats, 5 Skip, 6 Revived, 7
		// Play. The numbers given to transitions, master and buttons refer to these positions, so
		// reordering the list changes which transition each of them plays.
		transitions.transitions = new[]
		{
			Transition("Start", (mainMenu, AnimationState.In, 0)),
			Transition("Retry", (fade, AnimationState.Retry, 0.5f), (mainMenu, AnimationState.In, 0)),
			Transition("Reset", (hud, AnimationState.Out, 0), (fade, AnimationState.In, 0)),
			Transition("Revive Offer", (revivePanel, AnimationState.In, 0)),
			Transition("Stats", (statsPanel, AnimationState.In, 0)),
			Transition("Skip", (revivePanel, AnimationState.Out, 0.3f), (statsPanel, AnimationState.In, 0)),
			Transition("Revived", (revivePanel, AnimationState.Out, 0)),
			Transition("Play", (mainMenu, AnimationState.Out, 0.2f), (hud, AnimationState.In, 0)),
		};
		master = game.AddComponent<Master>();
		master.activeDistance = 10;
		master.reviveTransition = 3;
		master.statTransition = 4;
		master.skipTransition = 5;
		master.endGameDelay = 1;
		master.reviveCost = 10;
		master.countdown = Label("Countdown");
		master.totalRupees = Stat("Rupees", "");
		master.distance = Stat("Distance", "");
		master.stat_Deaths = Stat("Stat Deaths", "Deaths: ");
		master.stat_Rupees = Stat("Stat Rupees", "Rupees: ");
		master.stat_Distance = Stat("Stat Distance", "Distance: ");
		// Buttons sits on its own object, not on Game, with a separate AudioSource.
		buttons = Add<Buttons>("Buttons", Vector3.zero);
		Audio(buttons);
		buttons.uiTransitions = transitions;
		buttons.resetTransition = 2;
		buttons.reviveTransition = 6;
		buttons.gameCamera = gameCamera;
		// characterCamera is given the camera's GameObject, while gameCamera is given the Camera
		// component.
		buttons.characterCamera = selectEye;
		buttons.controller = player;
		buttons.characterSelectBlock = selectBlock;
		music = game.AddComponent<Music>();
		music.loop = new AudioClip { length = 30 };

		// the pieces that are spawned
		GameObject green = Rupee("Green Rupee", 1), blue = Rupee("Blue Rupee", 5), red = Rupee("Red Rupee", 20);
		// Find("Gem") depends on the child name that Rupee gives. The gradient starts and ends on
		// red.
		ColorCycling shimmer = red.transform.Find("Gem").gameObject.AddComponent<ColorCycling>();
		shimmer.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.yellow, 0.5f), new GradientColorKey(Color.red, 1) } };
		shimmer.speed = 0.5f;
		shimmer.myRenderer = red.transform.Find("Gem").GetComponent<Renderer>();

		// The log is on the Ground layer with the Log tag, and its Obstacle has a boostSpeed of 3.
		GameObject log = Prefab(Obj("Log", Vector3.zero, null, "Log", Ground));
		Box(log, V(0.9f, 0.4f, 2), Vector3.zero);
		Renderer(log);
		log.AddComponent<Obstacle>().boostSpeed = 3;
		BobAnimation logBob = log.AddComponent<BobAnimation>();
		logBob.duration = 0.4f;
		// The bob rises 0.15 at 0.2 and returns to 0 at 0.4, which matches the 0.4 duration.
		logBob.yAnimation = Curve(0, 0, 0.2f, 0.15f, 0.4f, 0);

		GameObject slime = Monster("Slime", 4);
		WalkingAnimation walk = slime.AddComponent<WalkingAnimation>();
		walk.speed = 2;
		walk.idle = Obj("Idle", Vector3.zero, slime.transform);
		walk.step01 = Obj("Step 1", Vector3.zero, slime.transform);
		walk.step02 = Obj("Step 2", Vector3.zero, slime.transform);
		// Only Idle shows at first; both step poses start hidden.
		walk.step01.SetActive(false);
		walk.step02.SetActive(false);
		GameObject leech = Monster("Leech");
		LeechMovement crawl = leech.AddComponent<LeechMovement>();
		crawl.scaleRange = Range(0.6f, 1.2f);
		crawl.mesh = Obj("Body", Vector3.zero, leech.transform).transform;
		// The bounds are 0.8 by 0.4 by 2, so the extents are 0.4, 0.2 and 1.
		crawl.mesh.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, V(0.8f, 0.4f, 2)) };
		GameObject turtle = Monster("Turtle", 3);
		// TurtleMovement sits on a child named Shell, not on the turtle's root.
		TurtleMovement sway = Add<TurtleMovement>("Shell", Vector3.zero, turtle.transform);
		sway.speed = 3;
		sway.angle = 20;
		GameObject dragon = Monster("Dragon", 7);
		// GetComponent finds the Obstacle that Monster added because 7 is above 0.
		dragon.GetComponent<Obstacle>().speed = 7;
		// The wyrm belongs to no spawn category. Only the WyrmSpawner below uses it, just as only
		// the EnemySpawner uses the dragon.
		GameObject wyrm = Monster("Wyrm", 8);

		SpawnList spawnList = game.AddComponent<SpawnList>();
		// Every category holds a single piece: logs for the river's spawner and monsters for the
		// roads.
		spawnList.logSpeedCategories = new[]
		{
			Category("Slow Logs", 1, 0.1f, Range(1, 1.5f), Range(2.5f, 3.5f), log),
			Category("Fast Logs", 1, 0.2f, Range(2, 2.5f), Range(1.5f, 2.5f), log),
		};
		spawnList.monsterSpeedCategories = new[]
		{
			Category("Slimes", 2, 0, Range(1.5f, 2.5f), Range(2, 4), slime),
			Category("Leeches", 1, 0, Range(4, 5), Range(3, 5), leech),
			Category("Turtles", 1, 0, Range(0.8f, 1.2f), Range(3, 5), turtle),
		};

		// the ground behind the start, up to the start tile at z 0
		Box(Obj("Grass", V(0, 0, -7), null, "Grass", Ground), V(11, 1, 15), V(0, -0.7f, 0));

		// the tutorial blocks
		Transform tutorialHop = Block("Tutorial Hop", 3);
		tutorialHop.gameObject.AddComponent<Tutorial>();
		for (int row = 0; row < 3; row++) Row(tutorialHop, "Grass", row);
		// One rock sits in row 1 and the other in row 2, at z 1.5 and 2.5.
		Rock(tutorialHop, -2, 1.5f);
		Rock(tutorialHop, 3, 2.5f).AddComponent<TestCollider>();
		// The arch in row 2 gets a trigger collider 2 high on top of the ArchDoor that Gate
		// builds.
		Box(Gate("Arch", V(0, 0, 2.5f), tutorialHop).gameObject, V(1, 2, 0.2f), V(0, 1, 0), true);
		Transform tutorialRoad = Block("Tutorial Road", 2);
		tutorialRoad.gameObject.AddComponent<Tutorial>();
		// The road row's spawner sends monsters, followed by a grass row.
		Spawner(Row(tutorialRoad, "Road"), SpawnType.Monster, 0);
		Row(tutorialRoad, "Grass", 1);

		// grass rows
		Transform meadow = Block("Meadow", 1);
		Row(meadow, "Grass");
		Rock(meadow, -3);
		Rock(meadow, 1).AddComponent<StoneJitter>();
		Transform grove = Block("Grove", 1);
		Row(grove, "Grass");
		// The trees are rocks renamed Tree, so they are still tagged Obstacle.
		foreach (float x in new[] { -4f, 0f, 4f }) Rock(grove, x).name = "Tree";

		Transform mimicRow = Block("Mimic Row", 1);
		Row(mimicRow, "Grass");
		GameObject chest = Obj("Mimic", V(2, 0, 0.5f), mimicRow, "Enemy");
		chest.AddComponent<Alias>().alias = "Mimic";
		Rigidbody chestBody = chest.AddComponent<Rigidbody>();
		// The body is kinematic, and gravity is off.
		chestBody.isKinematic = true;
		chestBody.useGravity = false;
		Box(chest, V(0.8f, 0.8f, 0.8f), V(0, 0.4f, 0));
		Audio(chest);
		Mimic_Chest mimic = chest.AddComponent<Mimic_Chest>();
		mimic.top = Obj("Lid", V(0, 0.5f, 0), chest.transform).transform;
		mimic.topAnimation = Curve(0, 0.5f, 0.5f, 0.8f, 1, 0.5f);
		mimic.eye = Obj("Eye", V(0, 0.4f, 0.4f), chest.transform).transform;
		// The eye starts with a y scale of 0.
		mimic.eye.localScale = V(1, 0, 1);
		mimic.shakeFrequency = 20;
		mimic.shakeMagnitude = 0.3f;
		mimic.wakeDistance = 2.5f;
		mimic.chaseDistance = 6;
		// bottomMesh is the renderer on the chest's root.
		mimic.bottomMesh = Renderer(chest);
		mimic.deathEffect = Particles("Chest Death", chest.transform);
		Audio(mimic.deathEffect);
		// The mimic refers to the green rupee prefab.
		mimic.rupee = green;
		mimic.activationClip = Clips(1)[0];
		mimic.moveClip = Clips(1)[0];

		Transform fountainRow = Block("Fountain Row", 1);
		Row(fountainRow, "Grass");
		GameObject treasure = Obj("Fountain Chest", V(0, 0, 0.5f), fountainRow);
		// The 2.2 by 2.2 trigger reaches past the one-unit row.
		Box(treasure, V(2.2f, 1, 2.2f), V(0, 0.5f, 0), true);
		Audio(treasure);
		// The Chest Base is a Rock at the chest's own origin, so it is solid and tagged Obstacle.
		Rock(treasure.transform, 0, 0).name = "Chest Base";
		RupeeFountain fountain = treasure.AddComponent<RupeeFountain>();
		// The difficulty is set to Medium, but the easy and hard lists are filled as well.
		fountain.difficulty = Difficulty.Medium;
		fountain.easyRupees = new[] { Chance(green, 1) };
		fountain.mediumRupees = new[] { Chance(green, 1), Chance(blue, 1) };
		fountain.hardRupees = new[] { Chance(blue, 1), Chance(red, 1) };
		fountain.arc = 1;
		fountain.arcDuration = 0.5f;
		fountain.spawnInterval = 0.2f;
		fountain.top = Obj("Lid", V(0, 0.6f, 0), treasure.transform).transform;
		fountain.openAngle = -100;
		fountain.openSpeed = 5;
		fountain.openingEffect = Particles("Opening", treasure.transform);

		// road rows
		Transform road = Block("Road", 1);
		Spawner(Row(road, "Road"), SpawnType.Monster, 0);
		Transform dragonRow = Block("Dragon Row", 1);
		GameObject dragonRoad = Row(dragonRow, "Road");
		// Placed like Spawner, at the block's z 0. The dragon heads sit at the two ends of the
		// row.
		EnemySpawner dragons = Add<EnemySpawner>("Enemy Spawner", V(0, 0, -0.5f), dragonRoad.transform);
		dragons.objects = new[] { dragon };
		dragons.travelArea = 7;
		dragons.spawnInterval = Range(3, 5);
		dragons.warning_1 = Warning(dragonRoad.transform, -5.5f);
		dragons.warning_2 = Warning(dragonRoad.transform, 5.5f);
		Transform wyrmRow = Block("Wyrm Row", 1);
		GameObject wyrmRoad = Row(wyrmRow, "Road");
		// The wyrm spawner gets a travelArea of 8, one more than the 7 every Spawner gets, and its
		// ground is the road row itself.
		WyrmSpawner wyrms = Add<WyrmSpawner>("Wyrm Spawner", V(0, 0, -0.5f), wyrmRoad.transform);
		wyrms.wyrm = wyrm;
		wyrms.travelArea = 8;
		wyrms.spawnInterval = Range(4, 6);
		wyrms.speed = 8;
		wyrms.ground = wyrmRoad.transform;
		wyrms.warning_1 = Warning(wyrmRoad.transform, -5.5f);
		wyrms.warning_2 = Warning(wyrmRoad.transform, 5.5f);
		wyrms.warningLead = 1.5f;

		// lava rivers
		Transform logRiver = Block("Log River", 1);
		GameObject lava = Row(logRiver, "River");
		// The lava row is a Row tagged River, so it keeps the ground collider.
		lava.AddComponent<TextureOffset>();
		lava.AddComponent<LavaPulsing>().range = Range(0.5f, 1);
		Audio(lava);
		RandomAudio bubbling = lava.AddComponent<RandomAudio>();
		bubbling.audioClips = Clips(2);
		bubbling.randomAudioInterval = Range(2, 5);
		// -0.2 is the top face of the row's collider: the centre at -0.7 plus half of its height
		// of 1.
		Spawner(lava, SpawnType.Log, -0.2f);
		Transform lillyRiver = Block("Lilly River", 1);
		Row(lillyRiver, "River");
		foreach (float x in new[] { -3f, 0f, 2f })
		{
			// The pad's collider centre lands at y -0.2, so it spans -0.3 to -0.1. Pads are tagged
			// Lilly on the Ground layer, above the river row's own collider.
			GameObject pad = Obj("Lilly", V(x, -0.1f, 0.5f), lillyRiver, "Lilly", Ground);
			Box(pad, V(0.9f, 0.2f, 0.9f), V(0, -0.1f, 0));
			Renderer(pad);
			BobAnimation bob = pad.AddComponent<BobAnimation>();
			bob.yAnimation = Curve(0, 0, 0.25f, 0.1f, 0.5f, 0);
		}

		// hazard rows
		Transform pendulumRow = Block("Pendulum Row", 1);
		Row(pendulumRow, "Grass");
		// The pivot is 3 up and swings from -70 to 70 degrees about z. The blade, 3 below it,
		// rests at ground level.
		Oscillate swing = Add<Oscillate>("Pendulum", V(0, 3, 0.5f), pendulumRow);
		swing.speed = 2;
		swing.startAngle = V(0, 0, -70);
		swing.endAngle = V(0, 0, 70);
		Audio(swing);
		GameObject blade = Obj("Blade", V(0, -3, 0), swing.transform, "Pendulum");
		Box(blade, V(0.6f, 0.6f, 0.6f), V(0, 0.3f, 0));
		Renderer(blade);
		// The glow takes the swinging pivot as its reference.
		Add<UpRight>("Glow", Vector3.zero, blade.transform).reference = swing.transform;

		Transform fireRow = Block("Fire Row", 1);
		Row(fireRow, "Grass");
		FireNozzle nozzle = Add<FireNozzle>("Fire Nozzle", V(-5, 0, 0.5f), fireRow);
		Audio(nozzle);
		nozzle.fire = Particles("Fire", nozzle.transform);
		nozzle.fire.gameObject.tag = "Fire";
		// The nozzle stands at x -5. A collider 5 long with its centre 2.5 ahead reaches from
		// there to the middle of the row at x 0.
		Box(nozzle.fire.gameObject, V(5, 0.8f, 0.8f), V(2.5f, 0.4f, 0), true);
		nozzle.lilFire = Particles("Little Fire", nozzle.transform);
		nozzle.puaseDuration = 2;
		nozzle.lilDuration = 1;
		nozzle.fireDuration = 1.5f;
		nozzle.delay = 0.5f;

		Transform hall = Block("Interior Row", 1);
		Row(hall, "Grass");
		InteriorWall room = Add<InteriorWall>("Interior", V(0, 0, 0.5f), hall);
		room.fadeDuration = 0.5f;
		room.opaqueMaterial = new Material();
		room.transparentMaterial = new Material();
		foreach (float x in new[] { -4f, 4f })
		{
			// Walls are renamed rocks at x -4 and 4. Each gets a Fadable Bricks child whose
			// renderer is handed the room's opaque material.
			GameObject wall = Rock(room.transform, x, 0);
			wall.name = "Wall";
			GameObject bricks = Obj("Bricks", V(0, 1, 0), wall.transform, "Fadable");
			Renderer(bricks).material = room.opaqueMaterial;
		}
		// The Light sits on the same object as the LightSwitch.
		Add<LightSwitch>("Torch", V(-3, 1.5f, 0), room.transform).gameObject.AddComponent<Light>();
		GameObject ghost = Obj("Ghost", V(0, 1, 0), room.transform);
		Renderer(ghost);
		ghost.AddComponent<TestAlpha>();
		PingPong drift = ghost.AddComponent<PingPong>();
		drift.speed = 1;
		drift.space = UnityEngine.Space.Self;
		drift.startPosition = V(-2, 1, 0);
		// The ghost drifts between x -2 and 2 in the room's local space, at a height of 1.
		drift.endPosition = V(2, 1, 0);
		GameObject shadow = Obj("Shadow", V(0, 0.01f, 0), room.transform);
		Renderer(shadow);
		shadow.AddComponent<SortingLayer>().layer = "Shadows";
		Bat(V(2, 1.5f, 0), room.transform);

		// the level: tutorials not yet done, then rows by type and group chance, and the rupees on them
		GameObject level = Obj("Level", Vector3.zero);
		LevelGenerator generator = level.AddComponent<LevelGenerator>();
		generator.range = 20;
		generator.tutorials = new[] { new TutorialGroup { block = tutorialHop.gameObject, depth = 3 }, new TutorialGroup { block = tutorialRoad.gameObject, depth = 2 } };
		// Every group has a depth of 1, which matches the one-row blocks it lists. Meadow is the
		// only group that lists two blocks.
		RowGroup Group(string name, float chance, params Transform[] blocks) => new RowGroup { name = name, chance = chance, depth = 1, terrainBlocks = blocks.Select(b => b.gameObject).ToArray() };
		generator.types = new[]
		{
			new Types { category = "Grass", chance = 3, groups = new[] { Group("Meadow", 6, meadow, grove), Group("Mimic", 1, mimicRow), Group("Fountain", 1, fountainRow) } },
			new Types { category = "Road", chance = 3, groups = new[] { Group("Road", 6, road), Group("Dragon", 1, dragonRow), Group("Wyrm", 1, wyrmRow) } },
			new Types { category = "River", chance = 2, groups = new[] { Group("Logs", 3, logRiver), Group("Lilies", 1, lillyRiver) } },
			new Types { category = "Hazard", chance = 1, groups = new[] { Group("Pendulum", 1, pendulumRow), Group("Fire", 1, fireRow), Group("Interior", 1, hall) } },
		};
		RupeeGenerator rupees = level.AddComponent<RupeeGenerator>();
		rupees.chance = 0.3f;
		// Green, blue and red carry 6, 3 and 1 under an overall chance of 0.3.
		rupees.rupees = new[] { Chance(green, 6), Chance(blue, 3), Chance(red, 1) };
		GameObject record = Obj("Record Distance", Vector3.zero);
		record.AddComponent<RecordDistance>();
		Renderer(record);

		// the pathfinding trial, off to the side
		Pathfinding path = Add<Pathfinding>("Pathfinding", V(-50, 0, 0));
		path.start = Obj("Path Start", V(-50, 0, 0)).transform;
		path.end = Obj("Path End", V(-47, 0, 2)).transform;
		path.test = Obj("Path Test", V(-50, 0, 0)).transform;
		path.interval = 0.5f;

		// This runs last, so each of the 23 collected objects is complete with its rows, children
		// and components when handed over: 14 blocks, 3 rupees, the log and 5 monsters.
		foreach (GameObject prefab in prefabs.Values) Engine.Prefab(prefab);
	}
}
