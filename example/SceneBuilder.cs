/*
 * Builds level 0 in one pass: Build makes the main camera, which carries the manager scripts and
 * parents every screen-fixed object, then adds the start screen, the score menu, the bird and the
 * pipes. Sprites and clips come from two name-keyed caches, so every request for a name returns
 * the same instance for as long as the program runs, across resets and reloads. Obj, Sprite and
 * Box are the shared makers, and Box also moves its object to a layer. The ScoreMenu returned by
 * BuildScoreMenu is passed to BuildBird, so the menu has to be built before the bird.
 */
using System.Collections.Generic;
using Soomla.Store.Example;
using UnityEngine;

/// <summary>
/// Builds level 0 in code, as the Unity scene would hold it: every object, tag, layer, component,
/// field and child order that the scripts read. Sprites and clips are named placeholders.
/// Layers follow BirdMovement.Start's ignore pairs: 13 the bird, 10 its gun, 11 bullets, 14 pipes
/// and plants, 5 buttons, 0 the ground and the score gaps.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// Static, so these caches outlive Engine.Reset and LoadLevel, and a rebuilt level reuses the
	/// same Sprite and AudioClip objects.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// The first request for a name creates the sprite and later requests return it, so S("0")
	/// called twice gives one object.
	/// </summary>
	static Sprite S(string name)
	{
		if (!sprites.ContainsKey(name))
			sprites[name] = new Sprite { name = name };
		return sprites[name];
	}

	/// <summary>
	/// Same caching as S, keyed by clip name.
	/// </summary>
	static AudioClip Clip(string name)
	{
		if (!clips.ContainsKey(name))
			clips[name] = new AudioClip { name = name };
		return clips[name];
	}

	/// <summary>
	/// The parent is set before the position, so x, y, z are offsets from the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0, string tag = "Untagged", int layer = 0)
	{
		GameObject o = new GameObject(name) { tag = tag, layer = layer };
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// With shown false only the renderer is disabled: the object stays active, so its scripts
	/// still run and any box on it can still be hit.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite, bool shown = true, float z = 0)
	{
		GameObject o = Obj(name, parent, x, y, z);
		SpriteRenderer r = o.AddComponent<SpriteRenderer>();
		r.sprite = S(sprite);
		r.enabled = shown;
		return o;
	}

	/// <summary>
	/// The box is centred on the object's origin, and the whole object moves to the given layer, 5
	/// (buttons) unless another is passed. A disabled box stays attached but is skipped for taps
	/// and contacts.
	/// </summary>
	static BoxCollider2D Box(GameObject o, float width, float height, bool enabled = true, int layer = 5)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.enabled = enabled;
		o.layer = layer;
		return box;
	}

	/// <summary>
	/// Sets the public fields zero to nine of the script to sprites "0" to "9" by reflection, so T
	/// must declare all ten as public fields.
	/// </summary>
	static void Digits<T>(T script) where T : Component
	{
		string[] names = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		for (int i = 0; i < 10; i++)
			typeof(T).GetField(names[i]).SetValue(script, S(i.ToString()));
	}

	/// <summary>
	/// Places count "0" sprites leftwards from right, 0.3 apart: count 3 with right 0.3 gives
	/// name0, name1, name2 at x 0.3, 0 and -0.3.
	/// </summary>
	static void DigitRow(GameObject parent, string name, int count, float right, float y)
	{
		for (int i = 0; i < count; i++)
			Sprite(name + i, parent, right - 0.3f * i, y, "0");
	}

	public static void Build(int level)
	{
		// The camera sits at z -10 and carries the MainCamera tag that Camera.main looks for. A
		// size of 6 on the 1080x1920 screen shows 12 units of height and 12 * 0.5625 = 6.75 of
		// width.
		GameObject cam = Obj("Main Camera", null, 0, 0, -10, "MainCamera");
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographicSize = 6;
		camera.backgroundColor = new Color(177 / 255f, 218 / 255f, 251 / 255f, 1);
		cam.AddComponent<AudioSource>();
		AddonScript addons = cam.AddComponent<AddonScript>();
		addons.gunDefault = S("gunDefault");
		addons.gunGolden = S("gunGolden");
		addons.gunAK = S("gunAK47");
		addons.gunMG = S("gunMG");
		addons.gunMachine = S("gunMachine");
		addons.glassesDefault = S("glassesDefault");
		addons.glassesSilver = S("glassesSilver");
		cam.AddComponent<CameraTracksPlayer>();
		cam.AddComponent<OnTouchDown>();
		cam.AddComponent<Buttons>().customSkin = new GUISkin { name = "skin" };
		cam.AddComponent<StartGame>();

		// The intro covers the screen on the first load.
		GameObject intro = Obj("intro", cam, 0, 0, 0.5f);
		// The intro sprite and its two children, named child1 and child2, all start with their
		// renderers disabled.
		GameObject introScreen = Sprite("introScreen", intro, 0, 0, "intro", false);
		introScreen.AddComponent<Intro>();
		Sprite("child1", introScreen, 0, 1, "introText1", false);
		Sprite("child2", introScreen, 0, -1, "introText2", false);

		// The fire button is a child of the camera at local (2, -4.6). Its sprite starts hidden,
		// but its 1.2 box on layer 5 is enabled from the start.
		GameObject fire = Sprite("fireBtn", cam, 2, -4.6f, "fireButton", false);
		fire.tag = "Fire";
		fire.AddComponent<fireButton>();
		Box(fire, 1.2f, 1.2f);
		ScreenOrientations placing = fire.AddComponent<ScreenOrientations>();
		placing.widthPercent = 0.8f;
		placing.widthTabletPercent = 0.9f;
		placing.heightPercent = 0.12f;

		// The background holds the two sky and ground sprite pairs for bgScript, plus one sky and
		// one ground sprite that are shown.
		GameObject bg = Obj("background", cam, 0, 0, 20, "BG");
		bgScript background = bg.AddComponent<bgScript>();
		background.backgroundSky1 = S("bgSky1");
		background.backgroundSky2 = S("bgSky2");
		background.backgroundGround1 = S("bgGround1");
		background.backgroundGround2 = S("bgGround2");
		Sprite("bgSky", bg, 0, 0, "bgSky1");
		// The ground box is on layer 0, the ground's layer, and at 20 units wide it spans well
		// past the 6.75-unit view.
		Box(Sprite("bgGround", bg, 0, -5.5f, "bgGround1", true, -1), 20, 1, true, 0);

		// Score shows three digit sprites at local x 0.3, 0 and -0.3 and plays the point clip
		// through its own AudioSource.
		GameObject score = Obj("score", cam, 0, 4.5f, 1);
		Score scoreScript = score.AddComponent<Score>();
		Digits(scoreScript);
		scoreScript.audioScored = Clip("point");
		score.AddComponent<AudioSource>();
		DigitRow(score, "digit", 3, 0.3f, 0);

		// The coin counter, tagged credit, has six digits running from x 0 leftwards to 0 - 0.3 *
		// 5 = -1.5.
		GameObject credit = Obj("credit", cam, -1.5f, 5.3f, 1, "credit");
		Digits(credit.AddComponent<ScoreCoin>());
		DigitRow(credit, "coin", 6, 0, 0);

		BuildStartScreen(cam);

		// The flash object stays active with its Flash tag, while its white sprite child starts
		// inactive.
		GameObject flash = Obj("flash", cam, 0, 0, 0.2f, "Flash");
		Sprite("flashWhite", flash, 0, 0, "white").SetActive(false);

		// The menu is created first because BuildBird stores it in BirdMovement.scoreMenu.
		ScoreMenu menu = BuildScoreMenu(cam);
		BuildBird(menu);
		BuildPipes();
	}

	/// <summary>
	/// The start screen holds the title, the shop and add-on buttons and two panels that
	/// StartScreen reaches through its fields. Both panels end up inactive, so their buttons
	/// neither render nor take taps until a panel is activated.
	/// </summary>
	static void BuildStartScreen(GameObject cam)
	{
		GameObject screen = Obj("startScreen", cam, 0, 0, 1);
		StartScreen start = screen.AddComponent<StartScreen>();
		Sprite("title", screen, 0, 3, "title");
		start.shopBtn = Sprite("coinShopBtn", screen, -1.8f, -4.2f, "coinShopBtn");
		Box(start.shopBtn, 1, 0.6f);
		start.addonBtn = Sprite("addonBtn", screen, 1, -4.2f, "addonBtn");
		Box(start.addonBtn, 1, 0.6f);
		// Quit is parented to the camera rather than the start screen, so deactivating the start
		// screen leaves it active.
		Sprite("quit", cam, 0, 0, "quit").tag = "quit";

		start.shopMenu = Sprite("shopMenu", screen, 0, -3, "shopMenu");
		Box(start.shopMenu, 5, 6);
		string[] packs = { "coin_75", "coin_250", "coin_500", "coin_1500" };
		GameObject[] prices = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The packs form a 2x2 grid: i = 0..3 go to (-1.2, 1.2), (1.2, 1.2), (-1.2, -1.2) and
			// (1.2, -1.2), at z -0.1 relative to the menu. Each button's box starts disabled.
			GameObject button = Sprite("shopMenu_" + packs[i], start.shopMenu, i % 2 == 0 ? -1.2f : 1.2f, i < 2 ? 1.2f : -1.2f, packs[i], true, -0.1f);
			button.AddComponent<MenuShopBtn1>().item = packs[i];
			Box(button, 1.8f, 1, false);
			// Each price label is an empty object with a Renderer and a TextMesh, 0.7 below its
			// button. The four are handed to StartScreen in pack order.
			prices[i] = Obj("shopMenu_price" + (i + 1), button, 0, -0.7f, -0.1f);
			prices[i].AddComponent<Renderer>();
			prices[i].AddComponent<TextMesh>();
		}
		start.menuPrice1 = prices[0];
		start.menuPrice2 = prices[1];
		start.menuPrice3 = prices[2];
		start.menuPrice4 = prices[3];
		start.shopMenu.SetActive(false);

		start.addonMenu = Sprite("addonMenu", screen, 0, -3, "addonMenu");
		Box(start.addonMenu, 5, 6);
		string[] items = { "defaultglass", "defaultgun", "beard", "glass", "goldengun", "ak47", "mg", "machine" };
		for (int i = 0; i < 8; i++)
		{
			// Eight add-ons fill two columns: row i / 2 gives y 2.1, 0.7, -0.7 and -2.1. Tags run
			// DealsBtn1 to DealsBtn8 in list order, and each sprite is "deal_" plus the item.
			GameObject button = Sprite("addonMenu_" + items[i], start.addonMenu, i % 2 == 0 ? -1.2f : 1.2f, 2.1f - 1.4f * (i / 2), "deal_" + items[i], true, -0.1f);
			button.tag = "DealsBtn" + (i + 1);
			button.AddComponent<MenuDealsBtn1>().item = items[i];
			Box(button, 1.8f, 1.2f, false);
		}
		start.addonMenu.SetActive(false);

		// Each owned_ sprite name pairs with one entry of the add-on list above.
		start.dealGlassesDefault = S("owned_defaultglass");
		start.dealGunDefault = S("owned_defaultgun");
		start.dealBeard = S("owned_beard");
		start.dealGlassesSilver = S("owned_glass");
		start.dealGunGolden = S("owned_goldengun");
		start.dealGunAK47 = S("owned_ak47");
		start.dealGunMG = S("owned_mg");
		start.dealGunMachine = S("owned_machine");
	}

	/// <summary>
	/// The score menu carries ScoreMenu with its digit, medal and "new" sprites and the swoosh
	/// clip, which is played through the root's AudioSource.
	/// </summary>
	static ScoreMenu BuildScoreMenu(GameObject cam)
	{
		GameObject root = Obj("scoreMenu", cam, 0, 0, 1);
		ScoreMenu menu = root.AddComponent<ScoreMenu>();
		Digits(menu);
		menu.medalGold = S("medalGold");
		menu.medalSilver = S("medalSilver");
		menu.medalLowSilver = S("medalLowSilver");
		menu.medalBronze = S("medalBronze");
		menu.medalNew = S("new");
		menu.audioSwooshing = Clip("swooshing");
		root.AddComponent<AudioSource>();

		// Child order matters: [1] the sliding panel, [2] the game-over title, [3] the results.
		GameObject panel = Obj("scorePanel", root, 0, 8);
		GameObject gameOver = Sprite("gameOver", panel, 0, 6.5f, "gameOver");
		gameOver.tag = "GameOver";
		gameOver.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		// The board holds the medal, the "new" badge and two rows of three digits, score0..2 at y
		// 0.3 and best0..2 at y -0.4, ending at x 1.5.
		GameObject board = Sprite("sharePanel", panel, 0, 4, "board");
		Sprite("medal", board, -1, 0, "medalBronze");
		Sprite("new", board, 0.8f, 0.4f, "new");
		DigitRow(board, "score", 3, 1.5f, 0.3f);
		DigitRow(board, "best", 3, 1.5f, -0.4f);

		// The four menu buttons form a 2x2 grid at z -0.5, in front of the panel. The loop below
		// tags them MenuBtns and gives each a 1.2x0.6 box on layer 5.
		GameObject play = Sprite("menuPlay", panel, -1.2f, 2.3f, "play", true, -0.5f);
		play.AddComponent<menuPlay>();
		GameObject leaderboard = Sprite("menuGameCenter", panel, 1.2f, 2.3f, "leaderboard", true, -0.5f);
		leaderboard.AddComponent<menuGameCenter>();
		GameObject rate = Sprite("menuRate", panel, -1.2f, 1.4f, "rate", true, -0.5f);
		rate.AddComponent<menuRate>();
		GameObject share = Sprite("menuShare", panel, 1.2f, 1.4f, "share", true, -0.5f);
		menuShare sharing = share.AddComponent<menuShare>();
		sharing.flaboomSprite = S("logo");
		sharing.gameOverSprite = S("gameOver");
		foreach (GameObject button in new[] { play, leaderboard, rate, share })
		{
			button.tag = "MenuBtns";
			Box(button, 1.2f, 0.6f);
		}
		// Both store logos share the appStore tag and start with their renderers disabled.
		Sprite("appStoreLogo", panel, -1, 0.5f, "appStore", false).tag = "appStore";
		Sprite("googlePlayLogo", panel, 1, 0.5f, "googlePlay", false).tag = "appStore";
		Sprite("freeCoin", panel, 0, 0, "freeCoin", true, -0.6f).AddComponent<FreeCoin>();
		return menu;
	}

	static void BuildBird(ScoreMenu menu)
	{
		// The bird has no parent and sits on layer 13 with the Player tag; its Rigidbody2D is the
		// body that the physics step moves.
		GameObject bird = Obj("bird", null, -0.5f, 0, 0, "Player", 13);
		BirdMovement movement = bird.AddComponent<BirdMovement>();
		movement.flapSpeed = 250;
		movement.audioSwing = Clip("swing");
		movement.audioCrash = Clip("crash");
		movement.audioGameOver = Clip("gameOver");
		movement.scoreMenu = menu;
		movement.birdGreen = S("birdGreen");
		movement.birdBlue = S("birdBlue");
		movement.birdRed = S("birdRed");
		movement.birdWhite = S("birdWhite");
		// Drag keeps the forward force from speeding the bird up for ever.
		bird.AddComponent<Rigidbody2D>().drag = 1;
		// The bird's own box is 0.5x0.4, and Box puts it on layer 13 again.
		Box(bird, 0.5f, 0.4f, true, 13);
		bird.AddComponent<AudioSource>();

		// Body, gun, glasses and beard are children of the bird, so the gun's box resolves to the
		// bird's Rigidbody2D and the engine never pairs it with the bird's own box.
		movement.body = Sprite("body", bird, 0, 0, "birdGreen");
		movement.body.AddComponent<Animator>();
		GameObject gun = Sprite("gun", bird, 0, 0, "gunDefault");
		gun.tag = "Gun";
		Box(gun, 0.41f, 0.24f, true, 10);
		Sprite("fireAnim", gun, 0, 0, "fire").tag = "FireAnim";

		// The bullet has its own Rigidbody2D with gravityScale 0, so its contacts are tested
		// against the bird's colliders. It starts inactive, and Weapons receives it as its
		// template.
		GameObject bullet = Sprite("bullet", bird, 0.5f, 0.08f, "bullet");
		bullet.AddComponent<bulletScript>();
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(bullet, 0.15f, 0.1f, true, 11);
		bullet.SetActive(false);

		Weapons weapons = Obj("weapons", bird, 0, 0).AddComponent<Weapons>();
		weapons.bullet = bullet;
		weapons.audioFire = Clip("shot");
		weapons.audioAk47 = Clip("ak47");
		weapons.audioMg = Clip("mg");
		weapons.audioMachineGun = Clip("machineGun");

		Sprite("glasses", bird, 0.1f, 0.1f, "glassesDefault").tag = "Glasses";
		Sprite("beard", bird, 0.1f, -0.1f, "beard", false).tag = "Beard";
	}

	// Two pipe groups start off the left edge, so the first frame of a run brings them back on the
	// right; the first carries a plant on its bottom piece, the second under its top piece.
	static void BuildPipes()
	{
		GameObject pipes = Obj("pipes", null, 0, 0);
		pipes.AddComponent<PipeControl>();
		for (int k = 0; k < 2; k++)
		{
			// Group k starts at x = -4.2 - 4.5k, that is -4.2 and -8.7, both beyond the left edge
			// of the starting view, which is 3.375 from centre.
			GameObject group = Obj("pipe" + k, pipes, -4.2f - 4.5f * k, 0);
			scrollScript scroll = group.AddComponent<scrollScript>();
			scroll.randomMax = 6;
			// The pieces are 6 tall at y ±4.5, so their inner edges at ±1.5 leave a 3-unit gap.
			// Neither piece has a body, so the engine never pairs them with each other or with the
			// gap.
			GameObject top = Sprite("pipeTop", group, 0, 4.5f, "pipeTop");
			Box(top, 1, 6, true, 14);
			GameObject bottom = Sprite("pipeBottom", group, 0, -4.5f, "pipeBottom");
			Box(bottom, 1, 6, true, 14);
			// The gap trigger is 0.2 wide and 3 tall, as tall as the opening, and sits 0.6 to the
			// right of the pipes on layer 0. Because it is a trigger, an overlap sends
			// OnTriggerEnter2D instead of OnCollisionEnter2D.
			GameObject gap = Obj("gap", group, 0.6f, 0);
			Box(gap, 0.2f, 3, true, 0).isTrigger = true;
			gap.AddComponent<ScorePoint>();

			// Group 0 hangs its plant from the bottom piece and group 1 from the top piece. Both
			// plants are on layer 14, with their sprite hidden and a disabled 0.6x0.8 box named
			// ColliderBig.
			GameObject plant = Obj(k == 0 ? "enemy_plant" : "enemy_plant_up", k == 0 ? bottom : top, 0, 0, 0, "Untagged", 14);
			plant.AddComponent<PlantScript>();
			Sprite("plant", plant, 0, 0, "plant", false).AddComponent<Animation>();
			Box(Obj("ColliderBig", plant, 0, 0), 0.6f, 0.8f, false, 14);
		}
	}
}
