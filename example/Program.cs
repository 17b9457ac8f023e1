// The host's part, in place of the Unity player: registers the scenes that the game loads by name,
// builds their objects as the Unity scenes hold them, loads Splash, then drives the engine stand-in
// from one typed command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
	// Each button sends its message to its target when tapped, unless its collider is off.
	static List<(GameObject button, GameObject target, string message)> buttons = new List<(GameObject, GameObject, string)>();

	/// <summary>
	/// Runs Start once, then feeds each input line to Run until input ends, when ReadLine gives
	/// null, or until a quit command sets Engine.quit, which the loop tests before reading the next
	/// line.
	/// </summary>
	static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start()
	{
		Application.platform = RuntimePlatform.Android;
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Menus", Menus);
		// The gameplay scene is registered under the name LoadingScene, so loading that name
		// builds the objects of Gameplay.
		Engine.RegisterScene("LoadingScene", Gameplay);
		Engine.RegisterScene("Wait", () => Make("WaitScene").AddComponent<WaitScene>());
		Engine.RegisterScene("Turret", TurretScene);
		Application.LoadLevel("Splash");
		Engine.Step();
	}

	public static void Run(string line)
	{
		// Splitting drops empty entries, so repeated spaces between words are ignored; a blank
		// line gives no words and falls to the default case, which prints the command list.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.Length == 0 ? "" : word[0])
		{
		case "wait": Engine.Wait(Number(word[1])); break;
		case "tap": Tap(word[1]); Engine.Step(); break;
		// Parsing ignores case, so "key escape" and "key Escape" both give KeyCode.Escape; a name
		// that is no KeyCode makes Enum.Parse throw.
		case "key": Engine.Key(Enum.Parse<KeyCode>(word[1], true)); break;
		case "click": Engine.Click(Number(word[1]), Number(word[2])); break;
		case "pause": Engine.Pause(true); break;
		case "resume": Engine.Pause(false); break;
		case "load": Application.LoadLevel(word[1]); Engine.Step(); break;
		case "screen": Screen(); break;
		case "quit": Engine.quit = true; break;
		default: Console.WriteLine("commands: wait SECONDS, tap BUTTON, key escape|space, click X Y, pause, resume, load SCENE, screen, quit"); break;
		}
	}

	/// <summary>
	/// Parses with the invariant culture, so the decimal point is always a dot: "wait 0.5" is 0.5
	/// seconds even where the machine's own culture writes decimals with a comma.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Tap(string name)
	{
		// Buttons are only ever added to the list, so it still holds those of scenes loaded
		// earlier; the null and activeInHierarchy tests pass over them and over buttons inside a
		// hidden dialog or screen. Of several buttons with the same name, the first one registered
		// and active wins.
		var found = buttons.Find(b => b.button != null && b.button.name == name && b.button.activeInHierarchy);
		// Find gives a default tuple when nothing matches, and its button is null. A disabled
		// collider blocks the tap before any message is sent, and a button registered with no
		// target, such as Mines_Btn, is found but does nothing.
		if (found.button == null) Console.WriteLine("no button " + name + " on the screen");
		else if (!found.button.collider.enabled) Console.WriteLine(name + " is off");
		else if (found.target != null) found.target.SendMessage(found.message);
	}

	// The active objects, with the texts they show and "(off)" for a button that can't be tapped.
	static void Screen()
	{
		foreach (GameObject g in Engine.objects)
		{
			if (!g.activeInHierarchy) continue;
			TextMesh text = g.GetComponent<TextMesh>();
			tk2dTextMesh label = g.GetComponent<tk2dTextMesh>();
			// Each active object is one line, e.g. `  Title "LEVEL COMPLETE"` once the level
			// screen is shown; an object with both a TextMesh and a tk2dTextMesh prints both
			// texts.
			Console.WriteLine("  " + g.name + (text != null ? " \"" + text.text + "\"" : "") + (label != null ? " \"" + label.text + "\"" : "")
				+ (g.collider != null && !g.collider.enabled ? " (off)" : ""));
		}
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent: a child made
	/// at (0, 0) sits at the parent's origin. Activation comes last; an object made inactive also
	/// hides its children, since they test activeInHierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The collider is what Tap checks for enabled and what Screen marks "(off)". The target
	/// component is stored as its game object, so SendMessage reaches every script on that object;
	/// a null target is stored as null. Buttons always sit at z 0 in their parent.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Component target, string message, float x = 0, float y = 0, bool active = true)
	{
		GameObject button = Make(name, parent, x, y, 0, active);
		button.AddComponent<Collider>();
		buttons.Add((button, target == null ? null : target.gameObject, message));
		return button;
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		TextMesh mesh = Make(name, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A dialog, hidden, with its one button.
	static GameObject Dialog(string name, GameObject parent, string button, Component target, string message)
	{
		// The button is created active, but while the dialog is hidden the button is inactive in
		// the hierarchy, so Tap reports it as not on the screen.
		GameObject dialog = Make(name, parent, active: false);
		Button(button, dialog, target, message);
		return dialog;
	}

	static void Splash()
	{
		// Splash registers no buttons, so nothing in it can be tapped.
		Make("GameState").AddComponent<GameState>();
		Make("InAppHandler").AddComponent<InAppHandler>();
	}

	static void Menus()
	{
		// The store starts inactive; Constants.getStore still finds it because it searches
		// inactive objects too.
		GameObject store = Make("Store", null, 0, 500, 0, false);
		InAppScreenHandler shop = store.AddComponent<InAppScreenHandler>();
		shop.coinCurrency = Text("CoinsText", store);
		shop.cashCurrency = Text("CashText", store);
		shop.CoinsPanel = Make("CoinsPanel", store);
		shop.CashPanel = Make("CashPanel", store);
		// Offer1 to Offer4 go under CoinsPanel and Offer5 to Offer8 under CashPanel. Each one
		// sends its own name plus "Selected", e.g. Offer6 sends Offer6Selected to the store.
		for (int i = 1; i <= 8; i++) Button("Offer" + i, i <= 4 ? shop.CoinsPanel : shop.CashPanel, shop, "Offer" + i + "Selected");
		Button("RemoveAds", store, shop, "removeAdsSelected");
		Button("Close", store, shop, "OnClosePressed");

		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		// The menu's StorePrefab is this scene's own inactive Store object.
		menu.StorePrefab = store;
		GameObject ui = Make("MenuButtons");
		// Play_Btn and Arsenal_Btn are placed at the same spot, (0, -400).
		menu.Play_Btn = Button("Play_Btn", ui, menu, "OnPlayButtonPressed", 0, -400);
		menu.Arsenal_Btn = Button("Arsenal_Btn", ui, menu, "OnArsenalButtonPressed", 0, -400);
		Button("Store_Btn", ui, menu, "OnStoreButtonPressed", 0, -280);
		menu.SigIn_Btn = Button("SigIn_Btn", ui, menu, "OnLoginPressed", 600, 100);
		menu.LeaderBoard_Btn = Button("LeaderBoard_Btn", ui, menu, "OnLeaderBoardPressed", 600, 0);
		menu.Achievements_Btn = Button("Achievements_Btn", ui, menu, "OnAchievementsPressed", 600, -100);
		Make("Screenshot").AddComponent<ScreenshotScript>();
	}

	/// <summary>
	/// Builds an inactive zombie template. EnemySpawnManager takes these as zombiePrefabs, creates
	/// a pool for each and clones them through ObjectPool.Spawn, which activates each clone. Both
	/// kinds get the same speed, attack and recycle values; of the two AudioSources, the first is
	/// the death sound and the second the attack sound.
	/// </summary>
	static T Zombie<T>(string name) where T : BaseZombieScript, new()
	{
		GameObject body = Make(name, active: false);
		body.AddComponent<Collider>();
		body.AddComponent<NavMeshAgent>().speed = 3;
		T zombie = body.AddComponent<T>();
		zombie.headArea = Make("Head", body, 0, 1.5f);
		zombie.anim = body.AddComponent<Animation>();
		zombie.deathSound = body.AddComponent<AudioSource>();
		zombie.attackSound = body.AddComponent<AudioSource>();
		zombie.attackRate = 1.5f;
		zombie.attackDamage = 10;
		zombie.recycleDelay = 2;
		return zombie;
	}

	static void Gameplay()
	{
		PlayerScript player = Make("Player").AddComponent<PlayerScript>();
		player.gameObject.tag = "Player";
		player.BloodSplat = Make("BloodSplat", player.gameObject).AddComponent<ParticleSystem>();
		player.controlScript = player.gameObject.AddComponent<ControlScript>();
		player.guns = Make("Guns", player.gameObject);
		GameObject explosion = Make("A_Explosion", player.gameObject, active: false);
		// A_Explosion is a hidden child of the player with a collider radius of 12;
		// HudScript.onAirstrike shows it and resetPowers hides it again.
		explosion.AddComponent<Collider>().radius = 12;

		// The HUD and the dialogs stand far above the ground, out of the zombies' reach.
		GameObject ui = Make("Hud", null, 0, 1000);
		// Constants.getHud finds the HUD by this tag, so the level screen that
		// PlayerScript.setDamage shows depends on it.
		ui.tag = "Hud";
		HudScript hud = ui.AddComponent<HudScript>();
		hud.airstrikeExplosion = explosion;
		hud.pausePanel = Dialog("PausePanel", ui, "Resume", hud, "OnResumePressed");
		hud.hitEffect = Make("HitEffect", ui, active: false);
		hud.distanceShot = Text("DistanceShot", ui, "DISTANCE SHOT").gameObject;
		hud.distanceShot.SetActive(false);
		GameObject airstrike = Button("Airstrike_Btn", ui, hud, "onAirstrike");
		// These three buttons have no target, so tapping them does nothing; the tutorial receives
		// them as btnInVul, btnMines and btnHealthUp.
		GameObject invulnerable = Button("Invulnerable_Btn", ui, null, null);
		GameObject mines = Button("Mines_Btn", ui, null, null);
		GameObject healthUp = Button("HealthUp_Btn", ui, null, null);
		GameObject refill = Button("Refill_Btn", ui, hud, "onRefill");

		// The screen stays hidden until HudScript.lvlComplete shows it, which
		// PlayerScript.setDamage calls when health reaches 0.
		GameObject screen = Make("LevelScreen", ui, active: false);
		hud.levelCompleteScreen = screen;
		LevelCompleteFailScript level = screen.AddComponent<LevelCompleteFailScript>();
		level.hud = hud;
		level.player = player;
		level.failSound = screen.AddComponent<AudioSource>();
		level.completeSound = screen.AddComponent<AudioSource>();
		level.Title = Text("Title", screen, "LEVEL COMPLETE");
		level.CashText = Text("Cash", screen);
		level.CoinsText = Text("Coins", screen);
		level.PlayerHealthText = Text("Health", screen);
		level.EnemyScoreText = Text("ZombieKills", screen);
		level.TankScoreText = Text("TankKills", screen);
		level.HelicopterScoreText = Text("HelicopterKills", screen);
		level.rocketText = Text("RocketKills", screen);
		// The screen starts in its win state: WinText and Continue are active, while FailText and
		// Retry are hidden.
		level.WinText = Make("WinText", screen).AddComponent<tk2dTextMesh>();
		level.WinText.text = "YOU WIN";
		level.FailText = Make("FailText", screen, active: false).AddComponent<tk2dTextMesh>();
		level.FailText.text = "YOU LOSE";
		level.btnRetry = Button("Retry", screen, level, "OnRetry", active: false);
		level.btnContinue = Button("Continue", screen, level, "OnNext");
		level.BG = Make("BG", screen);
		level.BG.AddComponent<tk2dSprite>();
		// The rate-us dialog starts hidden; either of its buttons hides it again through
		// RateUsScript.
		level.rateUs = Make("RateUs", screen, active: false).AddComponent<RateUsScript>();
		Button("Rate", level.rateUs.gameObject, level.rateUs, "OnRatePressed");
		Button("Later", level.rateUs.gameObject, level.rateUs, "OnLaterPressed");

		// BigZombie is kept as the base type; BoyZombie needs its own type so that newAnimator can
		// be set.
		BaseZombieScript big = Zombie<BigZombieScript>("BigZombie");
		BoyZombieScript boy = Zombie<BoyZombieScript>("BoyZombie");
		boy.newAnimator = boy.gameObject.AddComponent<Animator>();

		LevelSwitchHandler levels = Make("LevelSwitchHandler").AddComponent<LevelSwitchHandler>();
		levels.player = player;
		levels.hud = hud;
		levels.levelStartingPositions = new Transform[2];
		levels.levelSpawnManagers = new EnemySpawnManager[2];
		// Two levels are built, the second 100 units along x: Level1 starts at x 0 and Level2 at x
		// 100. Start points and spawners are built inactive; PlayerScript.moveplayer activates the
		// chosen pair, and the spawner's OnEnable starts its waves.
		for (int i = 0; i < 2; i++)
		{
			levels.levelStartingPositions[i] = Make("Level" + (i + 1) + "Start", null, i * 100, 0, 0, false).transform;
			GameObject spawner = Make("Level" + (i + 1) + "Spawn", null, i * 100, 0, 0, false);
			spawner.tag = "SpawnManager";
			EnemySpawnManager manager = spawner.AddComponent<EnemySpawnManager>();
			manager.zombiePrefabs = new BaseZombieScript[] { big, boy };
			// Spawn points sit 30 units to each side of their spawner and 30 ahead, e.g. (130, 0,
			// 30) and (70, 0, 30) for Level2. Point 0 takes BigZombie and point 1 BoyZombie, since
			// point i uses prefab i modulo 2.
			manager.spawnPoints = new[] { Make("SpawnPoint", spawner, 30, 0, 30).transform, Make("SpawnPoint", spawner, -30, 0, 30).transform };
			// Level1 has 3 enemies and Level2 has 4; each kill adds killCash, 100, to
			// Constants.killBonus.
			manager.totalEnemies = 3 + i;
			manager.zombieHealth = 100;
			manager.stopDistance = 3;
			manager.waveDelay = 5;
			manager.killCash = 100;
			LMC rewards = spawner.AddComponent<LMC>();
			rewards.stageCompletionCash = 500;
			// With healthPerCoin 10, calculateStagebonus turns 75 health left into 7 coins, and 0
			// or less into none.
			rewards.healthPerCoin = 10;
			levels.levelSpawnManagers[i] = manager;
		}
		// The mine stands at (27, 0, 27), near Level1's first spawn point at (30, 0, 30), and its
		// Damage equals zombieHealth, 100.
		GameObject mine = Make("Mine", null, 27, 0, 27);
		mine.AddComponent<Collider>();
		mine.AddComponent<MineItemScript>().Damage = 100;

		// The tutorial sits at height 1000 like the HUD. Each of its dialogs starts hidden with
		// one continue button, and it is handed the five HUD power buttons created above.
		TutorialScript tutorial = Make("Tutorial", null, 0, 1000).AddComponent<TutorialScript>();
		GameObject t = tutorial.gameObject;
		tutorial.player = player;
		tutorial.hud = hud;
		tutorial.bg = Make("TutorialBG", t, active: false);
		tutorial.welcomeDialog = Dialog("WelcomeDialog", t, "WelcomeContinue", tutorial, "OnWelcomeContinuePressed");
		tutorial.moveDialog = Dialog("MoveDialog", t, "TouchContinue", tutorial, "OnTouchContinuePressed");
		tutorial.airstrikeDialog = Dialog("AirstrikeDialog", t, "AirstrikeContinue", tutorial, "OnAirstrikeContinuePressed");
		tutorial.refillDialog = Dialog("RefillDialog", t, "RefillContinue", tutorial, "OnRefillContinuePressed");
		tutorial.instructionDialogue = Dialog("InstructionDialog", t, "RogerThat", tutorial, "OnRojerThat");
		tutorial.tutorialCompleteDialog = Dialog("CompleteDialog", t, "TutorialContinue", tutorial, "onTutorialContinuePressed");
		tutorial.airstrikeArrow = Make("AirstrikeArrow", t, active: false);
		tutorial.refillArrow = Make("RefillArrow", t, active: false);
		tutorial.instructionArrow = Make("InstructionArrow", t, active: false);
		tutorial.btnAirstrike = airstrike;
		tutorial.btnInVul = invulnerable;
		tutorial.btnMines = mines;
		tutorial.btnHealthUp = healthUp;
		tutorial.btnPowerUp = refill;
	}

	static void TurretScene()
	{
		// The turret scene holds a camera 20 units up, hidden Explosion and Bullet templates, and
		// a turret whose gun sits 1 unit ahead of it on z.
		Make("Camera", null, 0, 20).AddComponent<Camera>();
		Explosion explosion = Make("Explosion", active: false).AddComponent<Explosion>();
		explosion.duration = 0.5f;
		Bullet bullet = Make("Bullet", active: false).AddComponent<Bullet>();
		bullet.explosionPrefab = explosion;
		bullet.speed = 20;
		// With speed 20 and lifeTime 0.5, Bullet.Update moves a bullet 20 units a second and
		// explode runs after 0.5 seconds. Each bullet therefore flies 10 units before its
		// explosion appears, and Explosion recycles that explosion after another 0.5 seconds.
		bullet.lifeTime = 0.5f;
		Turret turret = Make("Turret").AddComponent<Turret>();
		turret.bulletPrefab = bullet;
		turret.gun = Make("Gun", turret.gameObject, 0, 0, 1).transform;
	}
}
