// The eight levels of Words, made in code: only the objects, components, tags, layers, positions
// and field values that the scripts look up or read (../shared/SCENES.md), with blank placeholders
// for the art. Build order is init order: bootstrap first, the sound and music blocks early, floor
// before WordManager, WordManager before the pause button.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every level from code each time one starts, so nothing carries over between levels except
/// the static fields below, which each build overwrites.
/// </summary>
public static class levels {
	/// <summary>
	/// Each name is registered with its own builder; build reads its prefix and suffix (Title,
	/// Tutorial, Clear, Panic, Load) to choose what goes into the scene.
	/// </summary>
	public static readonly string[] names = { "WordsTitle", "WordsClear", "WordsClearLoad", "WordsPanic", "WordsPanicLoad", "WordsChill", "WordsChillLoad", "WordsTutorial" };

	// The roots of every GUIText.
	public static readonly string[] guiRoots = { "guiMain", "menuGui", "loadingGui", "achievementText" };

	/// <summary>
	/// One child with an AudioSource is made under AudioManager for each name, in this order.
	/// </summary>
	static readonly string[] sounds = { "buttonSound", "wordSound", "quakeSound", "letterSound", "rotateSound", "enlargeSound", "cheerSound", "boomSound1", "boomSound2", "boomSound3", "blockSound1", "blockSound2", "blockSound3", "fireworkSound1", "fireworkSound2", "fireworkSound3" };

	// Menu labels: name, x and y on the page (viewport), text in the game levels|on the title.
	static readonly string[] pausePage = {
		"guiMenuHighScore .5 .84 High Score|First time playing?",
		"guiMenuHighScoreScore .4825 .79", "guiMenuHighScoreSmall .5025 .79",
		"guiMenuBestWord .5 .72 Best Word|", "guiMenuBestWordWord .5 .68", "guiMenuBestWordScore .5 .64",
		"guiMenuResume .5 .52 Resume|How to Play", "guiMenuSurrender .5 .44 Surrender|Skip the Tutorial", "guiMenuHowtoplay .5 .36 How to Play|"
	};
	/// <summary>
	/// Rows with only a name and a position get empty text; the scripts fill them in during play.
	/// </summary>
	static readonly string[] endPage = {
		"guiEndYourScore .5 .86 Your Score", "guiEndYourScoreScore .4825 .81", "guiEndYourScoreSmall .5025 .81",
		"guiEndHighScore .5 .74 High Score", "guiEndHighScoreScore .4825 .69", "guiEndHighScoreSmall .5025 .69",
		"guiEndBestWord .5 .62 Best Word", "guiEndBestWordWord .5 .58", "guiEndBestWordScore .5 .54",
		"guiEndBestWordEver .5 .46 Best Word Ever", "guiEndBestWordEverWord .5 .42", "guiEndBestWordEverScore .5 .38",
		"guiEndContinue .5 .24 Continue"
	};
	/// <summary>
	/// These labels start with empty text, and they are the only page that starts inside the screen
	/// (see menus).
	/// </summary>
	static readonly string[] playPage = { "guiTutorial1 .5 .90", "guiTutorial2 .5 .87", "guiTutorial3 .5 .84", "guiTutorial4 .5 .80", "guiTutorial5 .5 .77" };
	static readonly string[] tutorialPage = {
		"guiTutPowers1 .5 .86 Well done! The powerups:", "guiTutPowers2 .5 .81 Bomb: destroys the blocks around it",
		"guiTutPowers3 .5 .77 Row: destroys its row", "guiTutPowers4 .5 .73 Column: destroys its column",
		"guiTutPowers5 .5 .69 Arrows: turn a layer left or right", "guiTutPowers6 .5 .65 Enlarge: makes a big letter",
		"guiTutPowers7 .5 .61 Plus: adds a layer on top", "guiTutPowers8 .5 .57 Quake: shakes the blocks down",
		"guiTutPowers9 .5 .53 Orange letters destroy more", "guiTutPowers10 .5 .49 Blank letters are wildcards",
		"guiTutPowers11 .5 .45 Grey blocks go with words", "guiTutContinue .5 .24 Continue"
	};

	// The tutorial board's front face (z -3), top row first, and the layer behind it (z -2), which
	// the first words open up; every other block is grey. Keys: # grey, letters, ? wildcard,
	// * bomb, x the orange (area) X; the values are BlockManager's legend.
	static readonly string[] lessonFront = {
		"LETTER#", "#######", "#######", "#BOX###", "#######", "#####X#", "#L##O##", "#E#B###", "#TTER##", "#######"
	};
	/// <summary>
	/// Read together with lessonFront: index [9 - y] turns a layer number (0 at the bottom) into a
	/// row, and [x] picks the column.
	/// </summary>
	static readonly string[] lessonBack = {
		"#######", "#######", "#B#B###", "#O#O###", "#x#X#?#", "#####O#", "#####X#", "#######", "#####*#", "#######"
	};
	/// <summary>
	/// Each key's position here indexes lessonValues. For example, '#' is at 0 and gives
	/// 24.366205f, and 'x' is at 10 and gives 9.658001f.
	/// </summary>
	const string lessonKeys = "#BOXLETR?*x";
	static readonly float[] lessonValues = { 24.366205f, 28.960018f, 97.910324f, 27.004208f, 46.635685f, 86.96428f, 71.18089f, 59.546616f, 7.02f, 4.2f, 9.658001f };

	/// <summary>
	/// Made fresh at the start of each build and handed to every cube and title button, so all
	/// blocks of one level share the same five materials.
	/// </summary>
	static Material blockMaterial, blockOnMaterial, blockBoomMaterial, blockDestroyMaterial, blockEnlargeMaterial;
	/// <summary>
	/// Set by rig and read later by toggle, menuButton and pause, so rig must run before them in
	/// build.
	/// </summary>
	static Transform cameraRig, menuParent;

	/// <summary>
	/// Each lambda captures its own copy of the name, so each registration builds the level it was
	/// registered under.
	/// </summary>
	public static void register () {
		foreach (string name in names) {
			string level = name;
			Engine.RegisterLevel(level, () => build(level));
		}
	}

	static void build (string level) {
		// For example, "WordsClearLoad" gives load and clear; "WordsChill" gives none of the five
		// flags.
		bool title = level == "WordsTitle", tutorial = level == "WordsTutorial", load = level.EndsWith("Load");
		bool clear = level.StartsWith("WordsClear"), panic = level.StartsWith("WordsPanic");
		// The materials come first because cube (through board and play) and modes read them.
		blockMaterial = new Material();
		blockOnMaterial = new Material();
		blockBoomMaterial = new Material();
		blockDestroyMaterial = new Material();
		blockEnlargeMaterial = new Material();
		bootstrapper();
		// The third argument is true for every level except the title and the two Panic levels; it
		// decides whether mainLight is made.
		rig(title, tutorial, !title && !panic);
		// Both toggles are built after rig because, in a game level, toggle places them under
		// menuParent.
		toggle("blockSound", title, new Vector3(1, 1.5f, 0), .35f, 204).AddComponent<buttonSound>();
		toggle("blockMusic", title, new Vector3(2.5f, 1.5f, 0), .65f, 203).AddComponent<buttonMusic>();
		GameObject music = obj("MusicManager", null, Vector3.zero);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();
		// The title gets only an empty tagged blockParent and floor, so blocks() and the scripts
		// that look up those tags still find them.
		if (title) {
			obj("blockParent", null, Vector3.zero).tag = "blockParent";
			obj("floor", null, Vector3.zero).tag = "floor";
		} else {
			// Layer counts are 9 for WordsClear, 5 for WordsPanic, and 10 otherwise. For example,
			// WordsClearLoad, the Chill levels and the tutorial get 10; lesson depends on the
			// tutorial's 10.
			board(clear && !load ? 9 : panic && !load ? 5 : 10, tutorial);
			play(clear, panic, tutorial);
		}
		gui(title, panic);
		menus(title, tutorial);
		loading();
		if (title) {
			modes();
		}
		GameObject words = obj("WordManager", null, Vector3.zero);
		words.AddComponent<WordManager>();
		if (!title) {
			// The dictionary component is added only in game levels; the title's WordManager gets
			// none.
			words.AddComponent<wordDict>();
		}
		pause(title);
		// The badge's mesh is built with uv, so its tile can be shifted; its text is a root
		// GUIText tagged achievementText, one of the guiRoots.
		GameObject badge = obj("achieve", null, new Vector3(0, 1.7f, -2.5f));
		look("achievementBadge", badge.transform, Vector3.zero, true);
		badge.AddComponent<achieve>();
		GameObject badgeText = obj("achievementText", null, new Vector3(0.336973f, 1.7f, 0));
		badgeText.tag = "achievementText";
		badgeText.AddComponent<GUIText>();
	}

	/// <summary>
	/// A null parent leaves the object at the scene root, where the local position equals the world
	/// position.
	/// </summary>
	static GameObject obj (string name, Transform parent, Vector3 localPosition) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// The collider makes the object a touch target. Layers 2, 9, 11 and 12, used here and below,
	/// all fall inside the ray mask of host's reaches, so host can tap them.
	/// </summary>
	static GameObject button (string name, Transform parent, Vector3 localPosition, Vector3 size, int layer) {
		GameObject go = obj(name, parent, localPosition);
		go.layer = layer;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// Something seen: a renderer with a blank material, and a mesh whose uv the scripts shift.
	static GameObject look (string name, Transform parent, Vector3 localPosition, bool uv) {
		// A renderer's material is set through the material setter, so each look owns its own
		// blank Material rather than sharing one.
		GameObject go = obj(name, parent, localPosition);
		if (uv) {
			go.AddComponent<MeshFilter>().mesh = tile();
		}
		go.AddComponent<MeshRenderer>().material = new Material();
		return go;
	}

	// A blank mesh on the atlas's first tile (u 0-0.125, v 0.875-1).
	static Mesh tile () {
		Mesh mesh = new Mesh();
		// The four corners are ordered bottom-left, bottom-right, top-left and top-right, and each
		// covers an eighth of the atlas in u and in v.
		mesh.uv = new Vector2[] { new Vector2(0, .875f), new Vector2(.125f, .875f), new Vector2(0, 1), new Vector2(.125f, 1) };
		return mesh;
	}

	static GUIText label (Transform parent, string name, float x, float y, string text) {
		GUIText gui = obj(name, parent, new Vector3(x, y, 0)).AddComponent<GUIText>();
		gui.text = text;
		return gui;
	}

	// A 1-unit block (scale 0.78125 of a 1.28 box), pivot at the bottom centre, local +z up.
	static GameObject cube (Transform parent, Vector3 localPosition, float scale, string tag, int layer, float savedBlock) {
		GameObject go = obj("block", parent, localPosition);
		go.tag = tag;
		go.layer = layer;
		// A 270° turn about x points local +z up, which is why the collider's centre is raised
		// along z.
		go.transform.eulerAngles = new Vector3(270, 0, 0);
		go.transform.localScale = new Vector3(scale, scale, scale);
		go.AddComponent<MeshFilter>().mesh = tile();
		go.AddComponent<MeshRenderer>().sharedMaterial = blockMaterial;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(1.28f, 1.28f, 1.28f);
		box.center = new Vector3(0, 0, .64f);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		// The complement sets every constraint flag except FreezePositionY, so only the height is
		// left free.
		body.constraints = ~RigidbodyConstraints.FreezePositionY;
		block script = go.AddComponent<block>();
		// The default is -1, which every caller passes except the tutorial board and the toggles;
		// the tutorial's values come from lesson.
		script.savedBlock = savedBlock;
		script.blockMaterial = blockMaterial;
		script.blockOnMaterial = blockOnMaterial;
		script.blockBoomMaterial = blockBoomMaterial;
		script.blockDestroyMaterial = blockDestroyMaterial;
		script.blockEnlargeMaterial = blockEnlargeMaterial;
		return go;
	}

	static void bootstrapper () {
		bootstrap boot = obj("bootstrap", null, Vector3.zero).AddComponent<bootstrap>();
		GameObject game = new GameObject("GameManager");
		game.AddComponent<GameManager>();
		// GameManager and AudioManager are never placed in the scene; bootstrap holds them as
		// prefabs.
		boot.GameManager = Engine.Prefab(game);
		GameObject audio = new GameObject("AudioManager");
		// The sources are added as children before AudioManager itself, so they already exist
		// under it when it is added.
		foreach (string sound in sounds) {
			obj(sound, audio.transform, Vector3.zero).AddComponent<AudioSource>();
		}
		audio.AddComponent<AudioManager>();
		boot.AudioManagerz = Engine.Prefab(audio);
	}

	// cameraParent: the camera 35 back, touchDead, pop-ups, surrender offer, main light, menuParent.
	static void rig (bool title, bool tutorial, bool fireworks) {
		GameObject rig = obj("cameraParent", null, new Vector3(0, 5.8f, 0));
		rig.tag = "cameraParent";
		Rigidbody body = rig.AddComponent<Rigidbody>();
		body.useGravity = false;
		// The position is frozen but rotation stays free, so the rig can only turn, slowed by the
		// angular drag of 3.
		body.constraints = RigidbodyConstraints.FreezePosition;
		body.angularDrag = 3;
		rig.AddComponent<cameraParent>();
		if (!title) {
			rig.AddComponent<Animation>();
		}
		cameraRig = rig.transform;
		GameObject eye = obj("Main Camera", cameraRig, new Vector3(0, 0, -35));
		Camera view = eye.AddComponent<Camera>();
		// A 20° field of view means the visible height at distance d is 2·d·tan 10°; onPage and
		// pause rely on this.
		view.fieldOfView = 20;
		view.depth = -1;
		if (tutorial) {
			eye.AddComponent<touchManagerTut>();
		} else {
			eye.AddComponent<touchManager>();
		}
		if (!title) {
			// touchDead sits on layer 2, which host's ray mask includes.
			button("touchDead", cameraRig, new Vector3(10, 1.62f, -14.5f), new Vector3(8, 11, .1f), 2).AddComponent<buttonDead>();
		}
		Transform pops = obj("popUps", cameraRig, new Vector3(0, 0, -15)).transform;
		foreach (string pop in new string[] { "popHighScore", "popBestWord", "popNotFound" }) {
			look(pop, pops, Vector3.zero, false).AddComponent<popFade>();
		}
		GameObject score = obj("popScore", pops, Vector3.zero);
		string[] digits = { "digit1000", "digit100", "digit10", "digit0" };
		// The digits are spaced 0.3 apart at x -0.45, -0.15, 0.15 and 0.45, thousands first.
		for (int i = 0; i < 4; i++) {
			look(digits[i], score.transform, new Vector3(-.45f + .3f * i, 0, 0), true).AddComponent<popScoreDigit>();
		}
		score.AddComponent<popScoreFade>();
		look("popSubmit", pops, new Vector3(0, 1, 0), false).AddComponent<popSubmitFade>();
		obj("lookDefault", cameraRig, Vector3.zero);
		Transform offer = obj("surrenderParent", cameraRig, new Vector3(-20, 0, 0)).transform;
		look("guiSurrender", offer, new Vector3(0, 0, -15), false).AddComponent<popSurrenderGuiFade>();
		look("surrenderBg", offer, new Vector3(0, 0, -15), false).AddComponent<popSurrenderFade>();
		look("surrenderBg2", offer, new Vector3(0, 0, -15), false).AddComponent<popSurrenderFade>();
		if (!title) {
			// The yes button of the surrender offer exists only in game levels.
			button("surrenderYes", offer, new Vector3(0, -1, -15), new Vector3(3, 1, .2f), 9).AddComponent<buttonSurrender>().isSurrenderQ = true;
		}
		if (fireworks) {
			obj("mainLight", cameraRig, Vector3.zero).AddComponent<Animation>();
		}
		// The -5.9 y offset cancels the rig's 5.9 height; onPage adds 5.9 back.
		GameObject menu = obj("menuParent", cameraRig, new Vector3(-10, -5.9f, 0));
		menu.tag = "menuParent";
		menuParent = menu.transform;
	}

	// Where a 3-D menu item shows at viewport (x, y) once menuParent brings its page (0 pause,
	// -20 end, 10 in play, 20 tutorial) in front of the camera, 20 units away.
	static Vector3 onPage (float page, float x, float y) {
		// This is the visible height 20 units from a 20° camera: 2·20·tan 10° ≈ 7.05. For example,
		// (0, .5, .52) gives y 5.9 + .02·7.05 ≈ 6.04. On a 1024×768 screen, x .75 gives
		// .25·7.05·1.333 ≈ 2.35.
		float height = 40f * (float)Math.Tan(Math.PI / 18);
		return new Vector3(page + (x - .5f) * height * Screen.width / Screen.height, 5.9f + (y - .5f) * height, -15);
	}

	static GameObject menuButton (string name, float page, float x, float y) {
		// Each button's y matches its label's y in pausePage or endPage (such as Resume at .52),
		// so the collider sits over the text.
		return button(name, menuParent, onPage(page, x, y), new Vector3(2, .5f, .2f), 9);
	}

	// The sound or music button; on the title in front of the camera, in a game on the pause page.
	static GameObject toggle (string name, bool title, Vector3 onTitle, float x, float savedBlock) {
		// On the title, the toggle is a root object at onTitle; in a game it goes on the pause
		// page at viewport (x, .22).
		GameObject go = title ? button(name, null, onTitle, Vector3.one, 11) : button(name, menuParent, onPage(0, x, .22f), Vector3.one, 11);
		look("block", go.transform, Vector3.zero, true).AddComponent<block>().savedBlock = savedBlock;
		return go;
	}

	static void board (int layers, bool tutorial) {
		GameObject parent = obj("blockParent", null, new Vector3(-3, 0, -3));
		parent.tag = "blockParent";
		BlockManager manager = parent.AddComponent<BlockManager>();
		// The large block is 1.5625·1.28 = 2 units, the same as the large highlight's scale of 2.
		manager.blockLarge = Engine.Prefab(cube(null, Vector3.zero, 1.5625f, "blockLarge", 12, -1));
		GameObject level = new GameObject("blockLevel");
		for (int x = -3; x <= 3; x++) {
			for (int z = -3; z <= 3; z++) {
				// The blockLevel cubes span x and z from -3 to 3, matching the board's world span,
				// and use layer 14, which host's ray mask leaves out.
				cube(level.transform, new Vector3(x, 0, z), .78125f, "block", 14, -1);
			}
		}
		manager.blockLevel = Engine.Prefab(level);
		for (int x = 0; x < 7; x++) {
			for (int y = 0; y < layers; y++) {
				for (int z = 0; z < 7; z++) {
					// Local positions 0 to 6 under a parent at (-3, 0, -3) put each column at
					// world -3 to 3; y is the layer, with 0 at the bottom.
					cube(parent.transform, new Vector3(x, y, z), .78125f, "block", 12, tutorial ? lesson(x, y, z) : -1);
				}
			}
		}
	}

	static float lesson (int x, int y, int z) {
		// Only the two front layers (z 0 and 1) come from the tables; deeper cells are always '#'.
		// For example, (1, 9, 0) reads lessonFront[0][1], which is 'E', at index 6.
		char key = z == 0 ? lessonFront[9 - y][x] : z == 1 ? lessonBack[9 - y][x] : '#';
		return lessonValues[lessonKeys.IndexOf(key)];
	}

	// The rest of a game level: floor, rotateParent, highlights, pools, fireworks, top line, manager.
	static void play (bool clear, bool panic, bool tutorial) {
		// The floor's top face is at y 0, where the bottom layer of blocks rests.
		GameObject ground = button("floor", null, new Vector3(0, -.5f, 0), new Vector3(30, 1, 30), 11);
		ground.tag = "floor";
		ground.AddComponent<floor>();
		// The walls: a backdrop 40 out on four sides, where a tap that misses the board lands.
		foreach (Vector3 side in new Vector3[] { Vector3.forward, Vector3.back, Vector3.left, Vector3.right }) {
			// Subtracting 79 along the side's own axis leaves each wall 1 unit thick. For example,
			// forward gives a wall of size (80, 200, 1) at z 40.
			button("walls", null, side * 40, new Vector3(80, 200, 80) - Vector3.Scale(side, side) * 79, 11).AddComponent<walls>();
		}
		GameObject turn = obj("rotateParent", null, Vector3.zero);
		turn.tag = "rotateParent";
		turn.transform.eulerAngles = new Vector3(0, 180, 0);
		turn.AddComponent<rotateParent>();
		// Both highlights wait at y -8, below the floor, until used.
		look("blockHighlight", null, new Vector3(0, -8, 0), false).AddComponent<blockHighlight>().tag = "blockHighlight";
		GameObject large = look("blockLargeHighlight", null, new Vector3(0, -8, 0), false);
		large.tag = "blockLargeHighlight";
		large.transform.localScale = new Vector3(2, 2, 2);
		large.AddComponent<blockHighlight>();
		GameObject particles = obj("particles", null, Vector3.zero);
		// The particle and splode pools are parked below the floor, at y -20 and y -15.
		for (int i = 0; i < 16; i++) {
			obj("particle", particles.transform, new Vector3(0, -20, 0));
		}
		particles.AddComponent<ParticleManager>();
		GameObject splodes = obj("splodes", null, Vector3.zero);
		for (int i = 0; i < 40; i++) {
			GameObject splode = obj("splode", splodes.transform, new Vector3(0, -15, 0));
			look("subCube", splode.transform, Vector3.zero, false).AddComponent<ParticleEmitter>();
			blockSplode script = splode.AddComponent<blockSplode>();
			// Every public Material field of blockSplode gets its own fresh Material, so no splode
			// script is left with one unset.
			foreach (FieldInfo field in typeof(blockSplode).GetFields()) {
				if (field.FieldType == typeof(Material)) {
					field.SetValue(script, new Material());
				}
			}
		}
		splodes.AddComponent<SplodeManager>();
		if (!panic) {
			// Fireworks and topLight exist in every game level except Panic, the same levels in
			// which rig makes mainLight.
			GameObject fireworks = obj("fireWorks", null, new Vector3(0, 14, 0));
			for (int i = 0; i < 6; i++) {
				obj("firework", fireworks.transform, Vector3.zero).AddComponent<ParticleEmitter>();
			}
			fireworks.AddComponent<fireWorks>();
			obj("topLight", null, new Vector3(0, 12, 0)).AddComponent<Animation>();
		}
		if (clear || panic) {
			GameObject line = look("topLine", null, new Vector3(0, 10, 0), false);
			line.transform.localScale = new Vector3(7, .21f, 7);
			line.AddComponent<topLine>();
		}
		// Only the Clear and Panic managers take a small block prefab; Chill and the tutorial get
		// none.
		GameObject small = clear || panic ? Engine.Prefab(cube(null, Vector3.zero, .78125f, "block", 12, -1)) : null;
		if (clear) {
			ClearManager manager = obj("ClearManager", null, Vector3.zero).AddComponent<ClearManager>();
			manager.block = small;
			manager.blockPause = new Material();
		} else if (panic) {
			PanicManager manager = obj("PanicManager", null, Vector3.zero).AddComponent<PanicManager>();
			manager.block = small;
			manager.blockPause = new Material();
		} else if (tutorial) {
			obj("TutorialManager", null, Vector3.zero).AddComponent<TutorialManager>();
		}
	}

	static void gui (bool title, bool panic) {
		Transform main = obj("guiMain", null, Vector3.zero).transform;
		if (!title) {
			// In Panic, the percentage and its mark start blank.
			label(main, "guiPercentage", .03f, .969f, panic ? "" : "0");
			label(main, "guiPercentageMark", .09f, .969f, panic ? "" : "%");
			label(main, "guiWordCount", .03f, .93f, "");
			label(main, "guiScore", .5f, .969f, "");
			label(main, "guiWord", .5f, .15f, "");
			label(main, "guiWordScore", .5f, .11f, "");
			label(main, "guiLastWord", .5f, .07f, "");
			label(main, "guiWordLastScore", .5f, .03f, "");
		}
	}

	// menuGui's pages (x local: pause 0..1, end -2..-1, in play 1..2, tutorial 2..3) and the
	// buttons on menuParent's matching pages.
	static void menus (bool title, bool tutorial) {
		// At x -1, the pages lie at world x -1..0 (pause), -3..-2 (end), 0..1 (in play) and 1..2
		// (tutorial). Of these, only the in-play page lies within host.show's 0..1 range at first.
		GameObject gui = obj("menuGui", null, new Vector3(-1, 0, 0));
		gui.tag = "menuGui";
		labels(gui.transform, 0, pausePage, title, true);
		labels(gui.transform, -2, endPage, title, true);
		if (tutorial) {
			labels(gui.transform, 1, playPage, title, true);
			// The tutorial's powers page starts disabled.
			labels(gui.transform, 2, tutorialPage, title, false);
			// The Continue button sits on page 20 at y .24, over guiTutContinue.
			menuButton("buttonPlay", 20, .5f, .24f).AddComponent<tutorialButtons>();
		}
		if (title) {
			// On the title, the pause page's Resume and Surrender slots instead hold Tutorial
			// (startOver) and Skip, over the "How to Play" and "Skip the Tutorial" texts.
			menuButton("buttonTutorial", 0, .5f, .52f).AddComponent<tutorialButtons>().startOver = true;
			menuButton("buttonSkip", 0, .5f, .44f).AddComponent<tutorialButtons>();
		} else {
			menuButton("buttonResume", 0, .5f, .52f).AddComponent<buttonResume>();
			menuButton("buttonSurrender", 0, .5f, .44f).AddComponent<buttonSurrender>();
			menuButton("buttonHowtoplay", 0, .5f, .36f).AddComponent<buttonHowtoplay>();
			menuButton("buttonContinue", -20, .5f, .24f).AddComponent<buttonContinue>();
		}
	}

	static void labels (Transform gui, float page, string[] rows, bool title, bool enabled) {
		foreach (string row in rows) {
			// Splitting into at most four parts keeps any spaces inside the text. A row without
			// text gives three parts and an empty label.
			string[] part = row.Split(new char[] { ' ' }, 4);
			string[] text = (part.Length > 3 ? part[3] : "").Split('|');
			float x = float.Parse(part[1], CultureInfo.InvariantCulture), y = float.Parse(part[2], CultureInfo.InvariantCulture);
			// Text after '|' is used on the title. For example, "Resume|How to Play" gives "How to
			// Play" there and "Resume" elsewhere, and "Best Word|" gives an empty label on the
			// title.
			label(gui, part[0], page + x, y, title && text.Length > 1 ? text[1] : text[0]).enabled = enabled;
		}
	}

	static void loading () {
		// The loading scene sits 100 units off to the side, with its own camera drawn before the
		// main one (depth -2 against -1).
		Transform rig = obj("loadingParent", null, new Vector3(100, 0, 0)).transform;
		obj("Loading Camera", rig, new Vector3(0, 0, -10)).AddComponent<Camera>().depth = -2;
		obj("loadingBarProgress", rig, new Vector3(-10, -3.411768f, -.9f));
		foreach (string mode in new string[] { "blockClear", "blockPanic", "blockChill" }) {
			obj(mode, rig, new Vector3(-10, 2.4f, 0));
		}
		Transform gui = obj("loadingGui", null, new Vector3(-1, 0, 0)).transform;
		label(gui, "loading", .5f, .2f, "Loading...").enabled = false;
		for (int i = 1; i <= 4; i++) {
			// The four lines sit at y .65, .6, .55 and .5, all hidden and empty.
			label(gui, "loadingLine" + i, .5f, .7f - .05f * i, "").enabled = false;
		}
	}

	// The title: a button per mode, and the leaderboard button (with GameCenterMain).
	static void modes () {
		string[] names = { "buttonClear", "buttonPanic", "buttonChill" };
		for (int i = 0; i < 3; i++) {
			// The mode buttons are stacked 2 apart at y 7.8, 5.8 and 3.8, each with exactly one
			// mode flag set.
			GameObject mode = button(names[i], null, new Vector3(0, 7.8f - 2 * i, 0), new Vector3(3, 1.6f, 1), 9);
			look("block", mode.transform, Vector3.zero, false).renderer.sharedMaterial = blockMaterial;
			titleButtons script = mode.AddComponent<titleButtons>();
			script.isClearMode = i == 0;
			script.isPanicMode = i == 1;
			script.isChillMode = i == 2;
			script.blockMaterial = blockMaterial;
			script.blockOnMaterial = blockOnMaterial;
		}
		GameObject leaders = button("blockGameCenter", null, new Vector3(-2.5f, 1.5f, 0), Vector3.one, 9);
		leaders.AddComponent<buttonGameCenter>();
		leaders.AddComponent<GameCenterMain>();
	}

	static void pause (bool title) {
		// At 19.5 units from the camera, the view reaches about ±3.44 in y. At 3.36 the button is
		// just inside that; on the title, 20 is far outside the view.
		GameObject go = button("pauseButton", cameraRig, new Vector3(2.07f, title ? 20 : 3.36f, -15.5f), new Vector3(.5f, .5f, .1f), 9);
		go.tag = "pauseButton";
		go.AddComponent<buttonPause>().isPauseButton = !title;
		GameObject icon = look("blockPause", go.transform, Vector3.zero, false);
		icon.tag = "blockPause";
		blockPause script = icon.AddComponent<blockPause>();
		script.blockTexture = new Texture();
		script.blockPauseTexture = new Texture();
	}
}
