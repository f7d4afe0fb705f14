/*
 * Builds the GamePlay and intro objects in code for a scripted host and feeds it input. Fresh
 * resets the Host and routes its log into Log. The builders create GameObjects and components and
 * apply each setting right after AddComponent. GamePlay registers a level builder, loads it and
 * runs one frame. The input helpers turn a GUITexture's viewport position or an OnGUI rectangle
 * into screen pixels, pass them to the Host and advance a frame. Parallel runs are disabled
 * because every test shares the Host and the static game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds levels in code, as the game's scenes join the scripts, and drives them frame by frame.
static class Lv {
	/// <summary>
	/// Collects the Host's log lines. Fresh clears it, so assertions see only the current test's
	/// lines.
	/// </summary>
	public static readonly List<string> Log = new List<string>();

	public static void Fresh() {
		Host.Reset();
		Log.Clear();
		// The sink is attached after Host.Reset, so the new test's log lines land in Log.
		Host.Log = Log.Add;
	}

	public static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	public static GameObject Obj(string name, Vector3 at = default, string tag = null, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.position = at;
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		// Activation is set last, so an inactive object still receives its position, tag and
		// parent.
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component {
		T c = go.AddComponent<T>();
		// The callback runs before the component is returned and before any later frame, so
		// scripts see their settings on their first update.
		if (set != null) set(c);
		return c;
	}

	/// <summary>
	/// Each vector becomes its own Point object, and callers take [0] when they need a single
	/// waypoint.
	/// </summary>
	public static Transform[] Points(params Vector3[] at) { return Array.ConvertAll(at, p => Obj("Point", p).transform); }
	public static GameObject[] Objs(int n, bool active) {
		var list = new GameObject[n];
		for (int i = 0; i < n; i++) list[i] = Obj("Part" + i, default, null, null, active);
		return list;
	}
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// The prefab is tagged so Count and the tag lookups can find it.
	/// </summary>
	public static GameObject Prefab(string tag) { GameObject p = Host.Prefab(tag); p.tag = tag; return p; }
	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	public static bool Played(string clip) { return Host.Played.Exists(c => c.name == clip); }

	// The player as a camera looking along z, for the enemies to turn to.
	public static GameObject Player(Vector3 at) {
		GameObject player = Obj("Helicopter", at, "Player");
		Obj("Main Camera", at, "MainCamera", player).Add<Camera>();
		player.Add<AudioSource>(a => a.clip = Clip("helicopter"));
		player.Add<SphereCollider>(c => c.radius = 2);
		return player;
	}

	/// <summary>
	/// Each enemy gets Hit_Body, Health, a radius-1 collider that shots can hit and an Animation.
	/// It is tagged Enemy so counters and lookups find it.
	/// </summary>
	public static GameObject Enemy(Vector3 at) {
		GameObject e = Obj("Enemy", at, "Enemy");
		e.Add<Hit_Body>();
		e.Add<Health>();
		e.Add<SphereCollider>(c => c.radius = 1);
		e.Add<Animation>();
		return e;
	}

	static GUITexture Button(string name, float x) {
		// The position is in viewport units. The inset gives a 100 by 100 pixel touch area centred
		// on that point.
		return Obj(name, V(x, 0.15f, 0)).Add<GUITexture>(b => b.pixelInset = new Rect(-50, -50, 100, 100));
	}

	// The "GamePlay" level: the player with GameManager, its gun, flight and fall, the HUD's
	// buttons, the enemy counter and game-over panel, and enemies to the side of the camera's aim.
	public static GameManager GamePlay(int mission = 1, int enemies = 2, Action extra = null) {
		// The mission is written before the builder runs, so scripts read it on load. Host.Load
		// reruns the same builder, which is how restart and next reload the level.
		PlayerPrefs.SetInt("SelectMission", mission);
		Host.RegisterLevel("GamePlay", () => {
			// The start position (0,30,-40) equals the target4 waypoints.
			GameObject player = Player(V(0, 30, -40));
			player.Add<GameManager>(g => {
				g.btn_Textures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
				g.btnHold_Textures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
				g.btn_GUITexture = Button("Fire", 0.9f);
				g.btnHold_GUITexture = Button("Hold", 0.7f);
				g.playerDeathSound = Clip("death");
				g.health_Bar = new Texture2D(1, 1);
			});
			player.Add<GunHanddle>(g => g.shotSound = Clip("shot"));
			player.Add<HeliCopterMovement>(h => {
				h.initialPos = Objs(4, true);
				h.target1 = Points(V(0, 30, -20), V(0, 30, -20), V(0, 30, -20), V(0, 30, -20));
				h.target2 = Points(V(20, 30, -20), V(20, 30, -20), V(20, 30, -20), V(20, 30, -20));
				h.target3 = Points(V(20, 30, -40), V(20, 30, -40), V(20, 30, -40), V(20, 30, -40));
				h.target4 = Points(V(0, 30, -40), V(0, 30, -40), V(0, 30, -40), V(0, 30, -40));
				// initialPos i sits at z=-40-i. Mission 2 starts near z=-41 and mission 4 near
				// z=-43, as the tests assert, which means mission m uses initialPos[m-1].
				for (int i = 0; i < 4; i++) h.initialPos[i].transform.position = V(0, 30, -40 - i);
			});
			player.Add<PlayerFallen_Script>(f => {
				f.secondCamera = Objs(4, false);
				f.destroyHelicopter = Objs(4, false);
				f.enemies = Objs(4, true);
			});
			Obj("Counter").Add<EnemyCounter>();
			Obj("GameOver").Add<GameOverScript>();
			// Enemy i is placed at x=10+5i, so the default two enemies stand at x=10 and x=15.
			for (int i = 0; i < enemies; i++) Enemy(V(10 + 5 * i, 0, 0));
			if (extra != null) extra();
		});
		Host.Load("GamePlay");
		Host.Frame();
		// The helicopter is tagged Player, so after the first frame this returns its GameManager.
		return GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>();
	}

	public static void Touch(GUITexture button, TouchPhase phase) {
		Vector3 p = button.transform.position;
		// The viewport position is scaled by the screen size into pixels, which is the centre of
		// the button's touch area.
		Host.Touch(phase, new Vector2(p.x * Screen.width, p.y * Screen.height));
		Host.Frame();
	}

	// Turns the camera on the enemy and puts a finger on the fire button.
	public static void Shoot(GameManager gm, GameObject enemy) {
		Camera.main.transform.LookAt(enemy.transform);
		Touch(gm.btn_GUITexture, TouchPhase.Began);
	}

	// Presses the button that OnGUI drew with this style in the last frame.
	public static void Press(GUIStyle style) {
		GUI.Item item = Host.Drawn.Find(i => i.kind == "Button" && i.style == style);
		Assert.NotNull(item);
		Rect r = item.position;
		// OnGUI rectangles measure y down from the top while mouse input measures it up from the
		// bottom, so the rectangle's centre y is subtracted from Screen.height.
		Host.Mouse(V(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0), 0, true);
		Host.Frame();
	}
	/// <summary>
	/// Looks only at the draw calls recorded in the last frame.
	/// </summary>
	public static bool Shows(GUIStyle style) { return Host.Drawn.Exists(i => i.kind == "Button" && i.style == style); }
}
