// The build's scenes, made in code with the objects and wired fields the Unity scenes hold, and the Mad Level configuration.
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scene indexes follow the order of AddScene: MainMenu 0, MadLevel 1, Game 2. Start's
	/// LoadLevel(0) depends on MainMenu being first.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("MadLevel", () => { }); // the plug-in's level select: nothing of src/
		Engine.AddScene("Game", Game);
		var config = new MadLevelConfiguration();
		// Every level keeps the default groupId 0, which is this group's id. Load looks the group
		// up with First, so a level whose group id has no match throws.
		config.groups.Add(new MadLevelConfiguration.Group { id = 0, name = "Police" });
		config.levels.Add(new MadLevelConfiguration.Level { name = "MainMenu", type = MadLevel.Type.Other, scene = "MainMenu", order = 0 });
		config.levels.Add(new MadLevelConfiguration.Level { name = "Level Select", type = MadLevel.Type.Other, scene = "MadLevel", order = 1 });
		// The ten levels share the Game scene and differ only in arguments P1 to P10. Level i has
		// order i + 1, after Level Select's 1, so Next steps from Level 1 at order 2 up to Level
		// 10 at order 11, which has no next.
		for (int i = 1; i <= 10; i++)
			config.levels.Add(new MadLevelConfiguration.Level { name = "Level " + i, type = MadLevel.Type.Level, scene = "Game", arguments = "P" + i, order = i + 1 });
		MadLevel.activeConfiguration = config;
	}

	/// <summary>
	/// Every object stands at height 0; only the minimap camera is raised afterwards.
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

	// A place marker that the example's screen line leaves out.
	static Transform Marker(string name, float x, float z)
	{
		var g = Make(name, x, z);
		g.tag = "Goal";
		g.AddComponent<Collider>();
		return g.transform;
	}

	/// <summary>
	/// The builder runs on every load of the scene, because loading destroys all objects that are
	/// not kept.
	/// </summary>
	static void MainMenu()
	{
		Add<allAds>("Ads");
		var sound = Add<AudioSource>("ClickSound");
		sound.clip = new AudioClip { name = "menu music" };
		sound.loop = true;
		// The click component shares the music's object.
		sound.gameObject.AddComponent<click>().sound_touch = new AudioClip { name = "click" };
		// The value is discarded; the read is done only for its effect. AN_GooglePlayUtilsProxy
		// later finds its object by the name GooglePlayUtils.
		_ = GooglePlayUtils.instance;
		var menu = Make("Menu").AddComponent<guimenu>();
		// Each field gets its own named object, so OnScreen reports every panel and button by
		// these names.
		menu.Mainmenu = Add<Canvas>("MainCanvas");
		menu.setting = Add<Canvas>("Settings");
		menu.quitMenu = Make("QuitMenu");
		menu.rateUs = Make("RateUs");
		menu.btn1 = Make("btn1");
		menu.play = Add<Button>("Play");
		menu.more = Add<Button>("More");
		menu.rate = Add<Button>("Rate");
		menu.twiter = Add<Button>("Twitter");
		menu.exit = Add<Button>("Exit");
		menu.volumeBtn = Add<Button>("Volume");
		// The image has no sprite until one is set, so it shows as "Volume Image: on".
		menu.volumeBtn.gameObject.AddComponent<Image>();
	}

	static void Game()
	{
		// Game needs its own Ads object, since the menu's is destroyed by the load.
		Add<allAds>("Ads");
		var play = Make("Level").AddComponent<gamePlay>();
		play.success = Make("Success");
		play.fail = Make("Fail");
		play.pause = Make("Pause");
		play.info = Make("Info");
		play.drive = Make("Drive");
		play.walk = Make("Walk");
		play.joystick = Make("Joystick");
		play.levelScoreText = Add<Text>("SuccessScore");
		play.lvlScoreTextpaz = Add<Text>("PauseScore");
		play.lvlScoreTextfail = Add<Text>("FailScore");
		play.ScoreTxtscene = Add<Text>("TotalScore");
		play.time = Add<Text>("Time");
		play.camera = Make("DriveCamera");
		play.touch = Make("TouchSteering");
		play.steerbut = Make("SteeringWheel");
		play.steerbut.AddComponent<Rotation>();
		play.audio = Add<AudioSource>("Music");
		play.audio.clip = new AudioClip { name = "level music" };
		play.audio.loop = true;
		// Playing from the start, so the scene first reports "Music sound: level music, looping".
		play.audio.Play();

		var bus = Make("Bus", 5, 0);
		// The bus starts frozen. The tests expect None while it is driven and FreezeAll again once
		// the police walks.
		bus.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		bus.AddComponent<Collider>();
		bus.AddComponent<accident>();
		bus.AddComponent<Exchange>();
		bus.AddComponent<CarController>();
		var police = Make("Police");
		// Exchange reacts only to the "Player" tag, and goalReach only to "Nav", which the enemies
		// get below.
		police.tag = "Player";
		police.AddComponent<Collider>();
		play.bus = bus.transform;
		play.police = police.transform;

		// Enemy n stands at (20 n, 50); its goals lie 20, 40 (and 60) units on in z.
		play.enemies = new GameObject[15];
		play.Movescrpt = new move[15];
		for (int i = 0; i < 15; i++)
		{
			var enemy = Make("Enemy" + (i + 1), 20 * (i + 1), 50);
			enemy.tag = "Nav";
			enemy.AddComponent<Collider>();
			enemy.AddComponent<NavMeshAgent>();
			enemy.AddComponent<Animator>();
			var m = enemy.AddComponent<move>();
			// Even indexes get two goals and odd ones three. Enemy4 (i = 3) has goals at z 70, 90
			// and 110, named Enemy4Goal1 to Enemy4Goal3.
			m.goal = Enumerable.Range(1, 2 + i % 2).Select(n => Marker(enemy.name + "Goal" + n, 20 * (i + 1), 50 + 20 * n)).ToArray();
			foreach (var goal in m.goal)
				goal.gameObject.AddComponent<goalReach>();
			m.police = police.transform;
			m.prisoner = enemy;
			m.joystick = play.joystick;
			play.enemies[i] = enemy;
			play.Movescrpt[i] = m;
		}

		var map = Make("Minimap", 150, 50);
		// Setting y in place works because position is a field of the Transform class.
		// WorldToViewportPoint then returns the camera's height above a point as z.
		map.transform.position.y = 100;
		var camera = map.AddComponent<Camera>();
		camera.rect = new Rect(0.7f, 0.7f, 0.3f, 0.3f);
		// Size 200 spans 400 units, so the map covers x -50 to 350 and z -150 to 250. In the
		// top-right 30% of the screen, police at 0,0 lands at viewport 0.125, 0.375.
		camera.orthographicSize = 200;
		var minimap = map.AddComponent<minimapCamera>();
		minimap.minimap = camera;
		minimap.me = bus.transform;
		minimap.me1 = police.transform;
		minimap.meArrow = new Texture2D { name = "player arrow" };
		minimap.enemyArrow = new Texture2D { name = "enemy arrow" };
		// All fifteen enemies are passed, shown or not.
		minimap.rotatingCube = play.enemies.Select(e => e.transform).ToArray();

		var walker = Make("Civilian", -30, -30);
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<Animator>();
		// The civilian's single goal lies 60 units ahead in z, at -30,30.
		walker.AddComponent<civilian>().goal = new[] { Marker("CivilianGoal", -30, 30) };
		var stander = Make("Stander", -40, 0);
		stander.AddComponent<Animator>();
		stander.AddComponent<idleStanding>();
		var attacker = Make("Attacker", 60, 40);
		attacker.AddComponent<Animation>();
		// The attacker uses the legacy Animation component, not an Animator.
		attacker.AddComponent<Run>();
	}
}
