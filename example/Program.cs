// The start: plays Unity's part for a mission. It builds the "GamePlay" level in code for the
// selected mission, then plays it as a person would, through the stand-in's host side.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program {
	/// <summary>
	/// Text of each "Ad: " log line, without the prefix. The Log hook in Main fills it, and Frame
	/// prints and clears it once per second of play.
	/// </summary>
	static readonly List<string> ads = new List<string>();
	/// <summary>
	/// The three troops BuildGamePlay makes, in build order. Main aims at and shoots them in this
	/// same order.
	/// </summary>
	static List<GameObject> enemies;

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// The name, position and parent are set before SetActive. An object made with active false
	/// gets no Start or Update until something activates it.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Makes one object per mission, named name1 to name4, all at the origin. Mission m uses entry
	/// m - 1; for example, "Enemies" with mission 2 gives Enemies2.
	/// </summary>
	static GameObject[] PerMission(string name, bool active) {
		var list = new GameObject[4];
		for (int i = 0; i < 4; i++) list[i] = Make(name + (i + 1), Vector3.zero, null, active);
		return list;
	}

	/// <summary>
	/// Four references to the one transform, so every mission's target slot shares the same
	/// waypoint.
	/// </summary>
	static Transform[] Same(GameObject go) { return new[] { go.transform, go.transform, go.transform, go.transform }; }

	/// <summary>
	/// The object's position is a viewport fraction, and pixelInset (-50, -50, 100, 100) centres a
	/// 100-pixel square on it. On 1024x768, Fire at (0.9, 0.15) covers x 871.6 to 971.6 and y 65.2
	/// to 165.2.
	/// </summary>
	static GUITexture Button(string name, float x, float y) {
		GUITexture button = Add<GUITexture>(Make(name, new Vector3(x, y, 0)));
		button.pixelInset = new Rect(-50, -50, 100, 100);
		return button;
	}

	// The "GamePlay" level for PlayerPrefs "SelectMission".
	static void BuildGamePlay() {
		// An unset key reads 0, so mission 1 is stored first. The mission number then indexes the
		// per-mission arrays as mission - 1.
		if (PlayerPrefs.GetInt("SelectMission") == 0) PlayerPrefs.SetInt("SelectMission", 1);
		int mission = PlayerPrefs.GetInt("SelectMission");
		// Made outside the level. Marine_Troop_gun receives it as its blood object.
		GameObject blood = Host.Prefab("Blood");
		Add<destoryTime>(blood).destroyTime = 1;

		GameObject player = Make("Helicopter", new Vector3(0, 30, -40));
		player.tag = "Player";
		GameObject camera = Make("Main Camera", player.transform.position, player);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<AudioSource>(player).clip = new AudioClip { name = "helicopter" };
		Add<SphereCollider>(player).radius = 2;
		GameManager manager = Add<GameManager>(player);
		manager.btn_Textures = new[] { new Texture2D(100, 100), new Texture2D(100, 100) };
		manager.btnHold_Textures = new[] { new Texture2D(100, 100), new Texture2D(100, 100) };
		manager.btn_GUITexture = Button("Fire", 0.9f, 0.15f);
		manager.btnHold_GUITexture = Button("Hold", 0.75f, 0.15f);
		manager.playerDeathSound = new AudioClip { name = "death" };
		Add<GunHanddle>(player).shotSound = new AudioClip { name = "shot" };
		HeliCopterMovement flight = Add<HeliCopterMovement>(player);
		flight.initialPos = PerMission("Start", true);
		// All four start points sit at the helicopter's own position, whichever mission is chosen.
		for (int i = 0; i < 4; i++) flight.initialPos[i].transform.position = new Vector3(0, 30, -40);
		flight.target1 = Same(Make("Waypoint1", new Vector3(20, 30, -40)));
		flight.target2 = Same(Make("Waypoint2", new Vector3(20, 30, -60)));
		flight.target3 = Same(Make("Waypoint3", new Vector3(-20, 30, -60)));
		flight.target4 = Same(Make("Waypoint4", new Vector3(-20, 30, -40)));
		PlayerFallen_Script fall = Add<PlayerFallen_Script>(player);
		// The second camera and the destroyed helicopter start inactive, while every mission's
		// enemy group starts active.
		fall.secondCamera = PerMission("SecondCamera", false);
		fall.destroyHelicopter = PerMission("DestroyedHelicopter", false);
		fall.enemies = PerMission("Enemies", true);

		Add<GameOverScript>(Make("GameOver", Vector3.zero));
		Add<EnemyCounter>(Make("EnemyCounter", Vector3.zero));
		Add<MissionHandler>(Make("Missions", Vector3.zero)).scenes = PerMission("Scenery", true);

		enemies = new List<GameObject>();
		for (int i = 0; i < 3; i++) {
			// Troops go to (-10, 0, 0), (0, 0, 10) and (10, 0, 0), under the enemy group of the
			// chosen mission.
			GameObject troop = Make("Troop" + (i + 1), new Vector3(-10 + 10 * i, 0, 10 * (i % 2)), fall.enemies[mission - 1]);
			troop.tag = "Enemy";
			Add<Marine_Troop_gun>(troop).blood = blood;
			Add<Hit_Body>(troop);
			Add<Health>(troop);
			Add<SphereCollider>(troop).radius = 1;
			Add<Animation>(troop);
			enemies.Add(troop);
		}
	}

	static string State() {
		// Level complete is checked before game over, so a frame with both flags set reports
		// "complete".
		if (GameManager.level_Complete) return "complete";
		if (GameManager.game_Over) return "over";
		return GameManager.game_pause ? "paused" : "playing";
	}

	static string hud = "-";
	static int frames;

	// One frame, and one line a second of play.
	static void Frame() {
		Host.Frame();
		// The last "Enemy:" label seen is kept across frames, so a second with no such label still
		// prints the previous one.
		foreach (GUI.Item item in Host.Drawn) if (item.kind == "Label" && item.text.StartsWith("Enemy:")) hud = item.text;
		// At 60 frames per second, this prints once per second, and frames / 60 is the elapsed
		// seconds.
		if (++frames % 60 != 0) return;
		Console.WriteLine("t={0,3}s  mission {1}  health {2,4}  HUD \"{3}\"  {4}  ads: {5}", frames / 60, PlayerPrefs.GetInt("SelectMission"),
			GameManager.health, hud, State(), ads.Count == 0 ? "-" : string.Join("; ", ads));
		ads.Clear();
	}

	static void Main() {
		Host.Reset();
		// Because Log is set, every other Debug.Log line is dropped rather than printed.
		Host.Log = line => { if (line.StartsWith("Ad: ")) ads.Add(line.Substring(4)); };
		// The builder must be registered before Load, or the level loads empty.
		Host.RegisterLevel("GamePlay", BuildGamePlay);
		Host.Load("GamePlay");
		Console.WriteLine("GamePlay, mission " + PlayerPrefs.GetInt("SelectMission"));

		// Three seconds of play before the first shot.
		for (int i = 0; i < 180; i++) Frame();
		// The centre of the Fire button in screen points: 921.6 and 115.2 on 1024x768, inside its
		// square.
		Vector2 fire = new Vector2(0.9f * Screen.width, 0.15f * Screen.height);
		foreach (GameObject enemy in enemies) {
			// The camera is turned each frame, because GunHanddle casts its ray along the main
			// camera's forward direction.
			Camera.main.transform.LookAt(enemy.transform);
			// Host input lasts a single frame, so the finger is sent as Began once, then as
			// Stationary on every following frame.
			Host.Touch(TouchPhase.Began, fire);
			Frame();
			// A destroyed troop tests false, so this loop runs until the shot troop has been
			// destroyed.
			while (enemy) {
				Camera.main.transform.LookAt(enemy.transform);
				Host.Touch(TouchPhase.Stationary, fire);
				Frame();
			}
			Host.Touch(TouchPhase.Ended, fire);
			for (int i = 0; i < 60; i++) Frame();
		}
		while (!GameManager.level_Complete) Frame();
		for (int i = 0; i < 60; i++) Frame();
		Console.WriteLine("Mission complete; Next");
		// Next sits at (410, 400, 199, 68) on the 1024x768 panel; screen points count from the bottom.
		Host.Mouse(new Vector3(510, Screen.height - 434, 0), 0, down: true);
		// One frame lets OnGUI see the click; a LoadLevel it triggers then runs at that frame's
		// end.
		Frame();
		// Reads SelectMission again after the load and reports whether that mission's "Mission"
		// key holds 1.
		Console.WriteLine("Loaded {0}, mission {1}, mission {1} unlocked: {2}", Application.loadedLevelName,
			PlayerPrefs.GetInt("SelectMission"), PlayerPrefs.GetInt("Mission" + PlayerPrefs.GetInt("SelectMission")) == 1);
	}
}
