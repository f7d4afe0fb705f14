/*
 * Drives the intro scripts: the camera walk over seven targets, the dialogue typed into labels,
 * the boat, troop, camera and helicopter moves, and the menu loader. The scripts coordinate
 * through statics on ViewLookCamera, IntroPlayer_Script and LoadMainMenu. These persist between
 * tests, so the constructor clears them after Fresh, and tests set flags by hand to move the
 * dialogue on. Labels are found by their x position in the host's record of the last frame's OnGUI
 * draw calls.
 */
using UnityEngine;
using Xunit;
using static Lv;

public class IntroTests {
	public IntroTests() {
		Fresh();
		ViewLookCamera.number = 0;
		ViewLookCamera.endFirstConverstion = ViewLookCamera.endSecondConverstion = ViewLookCamera.endThirdConverstion = false;
		IntroPlayer_Script.playerTalking = LoadMainMenu.isClicked = false;
	}

	/// <summary>
	/// Returns null when no label was drawn at x in the last frame. That lets the tests tell a
	/// hidden line (null) from a line that is drawn but not yet typed ("").
	/// </summary>
	static string Label(float x) { GUI.Item item = Host.Drawn.Find(i => i.kind == "Label" && i.position.x == x); return item == null ? null : item.text; }

	[Fact]
	public void CameraStepsThroughItsTargetsRaisesTheFlagsLightsTheFireAndHandsOver() {
		GameObject[] targets = Objs(7, true);
		// Target i sits at x=i, so the camera's position shows which target it has moved to.
		for (int i = 0; i < 7; i++) targets[i].transform.position = V(i, 0, 0);
		// Both objects start inactive, and the camera is expected to activate fire and later
		// second.
		GameObject second = Obj("SecondCamera", default, null, null, false), fire = Obj("Fire", default, null, null, false);
		GameObject cam = Obj("Camera", V(9, 9, 9), "MainCamera");
		cam.Add<Camera>();
		cam.Add<ViewLookCamera>(v => { v.targets = targets; v.OnSecondCamera = second; v.spawnFire = fire; });
		GameObject rocket = Prefab("Rocket");
		rocket.Add<Rigidbody>(r => r.useGravity = false);
		Obj("Launcher").Add<Weapon>(w => { w.ammoType = Weapon.AmmoType.Projectile; w.BulletPrefab = rocket; w.recoil = false; });
		Host.Frame();
		Assert.Equal(V(0, 0, 0), cam.transform.position);
		// The first frame is expected to snap the camera onto targets[0] and raise the static
		// GameManager.game_Over.
		Assert.True(GameManager.game_Over);
		Host.Run(7.45f);
		Assert.False(ViewLookCamera.endFirstConverstion);
		// The first conversation ends between 7.45 s and 7.55 s, and the camera then moves to
		// targets[1].
		Host.Run(0.1f);
		Assert.True(ViewLookCamera.endFirstConverstion);
		Assert.Equal(V(1, 0, 0), cam.transform.position);
		Host.Run(8);
		Assert.True(ViewLookCamera.endSecondConverstion);
		Assert.Equal(0, Count("Rocket"));
		Host.Run(9.2f);
		// By about 24.75 s the camera is on number 5 and exactly one rocket has been launched. The
		// fire object is activated within the next 3.5 s.
		Assert.Equal(5, ViewLookCamera.number);
		Assert.Equal(1, Count("Rocket"));
		Assert.False(fire.activeSelf);
		Host.Run(3.5f);
		Assert.True(fire.activeSelf);
		Host.Run(6.4f);
		Assert.False(ViewLookCamera.endThirdConverstion);
		// The third conversation ends between 34.65 s and 35.25 s. Then the second camera takes
		// over, the main camera is deactivated and no further rocket appears.
		Host.Run(0.6f);
		Assert.True(ViewLookCamera.endThirdConverstion && second.activeSelf);
		Assert.False(cam.activeSelf);
		Assert.Equal(1, Count("Rocket"));
		// Repeats the first-frame snap check with a camera that has only targets set.
		Fresh();
		cam = Obj("Camera", V(9, 9, 9), "MainCamera");
		cam.Add<ViewLookCamera>(v => v.targets = Objs(7, true));
		Host.Frame();
		Assert.Equal(V(0, 0, 0), cam.transform.position);
	}

	/// <summary>
	/// Builds the running and talking player and one Speech object that carries all three typing
	/// scripts. Each script has a differently named clip, so Played can tell which one clicked.
	/// </summary>
	GameObject Talkers() {
		GameObject player = Obj("Player", default, "Player");
		player.Add<Animation>();
		player.Add<IntroPlayer_Script>(p => { p.target1 = Points(V(0, 0, 6))[0]; p.target2 = Points(V(6, 0, 6))[0]; });
		GameObject speech = Obj("Speech");
		speech.Add<AudioSource>();
		speech.Add<TypingText>(t => t.sound = Clip("type"));
		speech.Add<TwoSoliderConvertionText>(t => t.sound = Clip("two"));
		speech.Add<StairSoliderText>(t => t.sound = Clip("stair"));
		return player;
	}

	[Fact]
	public void IntroPlayerRunsAndTalksAndTheLinesAreTypedLetterByLetter() {
		GameObject player = Talkers();
		Transform pilot = Obj("Pilot").Add<Pilot_Script>(p => p.target2 = Points(V(5, 0, 0))[0]).transform;
		Host.Run(0.5f);
		Assert.True(player.animation.IsPlaying("Run"));
		// The two-soldier line at x=280 starts typing at once, while the line at x=590 is drawn
		// but still empty.
		string two = Label(280);
		Assert.StartsWith("Sir", two);
		Assert.Equal("", Label(590));
		Host.Run(0.5f);
		Assert.True(Label(280).Length > two.Length);
		Host.Run(2);
		Assert.True(player.animation.IsPlaying("Talk"));
		Assert.True(Vector3.Distance(V(0, 0, 6), player.transform.position) < 1);
		Assert.Equal("", Label(250));
		// Raising the flag directly moves the dialogue on without running the camera: the x=280
		// label disappears and the x=250 line starts typing.
		ViewLookCamera.endFirstConverstion = true;
		Host.Run(1);
		Assert.Null(Label(280));
		Assert.StartsWith("OH MY", Label(250));
		Assert.False(IntroPlayer_Script.playerTalking);
		// playerTalking is expected to switch on 3.1 s to 4.1 s later, after which the x=590 line
		// types letter by letter.
		Host.Run(3.1f);
		Assert.True(IntroPlayer_Script.playerTalking);
		Host.Run(0.1f);
		Assert.StartsWith("We", Label(590));
		Host.Run(20);
		Assert.Equal("We need to get on\nthe helicopter and\nsnip them out.\nLets Go!", Label(590));
		Assert.True(Vector3.Dot(pilot.forward, Vector3.forward) < 0.99f);
		ViewLookCamera.endSecondConverstion = true;
		Host.Frame();
		Assert.Null(Label(250));
	}

	[Fact]
	public void ConversationClicksFollowTheirSoundRules() {
		Talkers();
		ViewLookCamera.endFirstConverstion = true;
		IntroPlayer_Script.playerTalking = true;
		Host.Frame();
		Assert.True(Played("two") && Played("stair"));
		Fresh();
		PlayerPrefs.SetInt("Music", 1);
		Talkers();
		ViewLookCamera.endFirstConverstion = true;
		Host.Run(7.1f);
		Assert.True(Played("type"));
		Assert.False(Played("two") || Played("stair"));
	}

	[Fact]
	public void BoatSailsToItsCornerThenTheCameraAndTroopsMoveAndTheHelicopterLands() {
		Obj("Terrain").Add<Terrain>();
		Obj("Player", V(0, 0, 30), "Player");
		MoveBoats boat = Obj("Boat", V(0, 0, -10)).Add<MoveBoats>(b => { b.target1 = Points(V(0, 0, -5))[0]; b.moveSpeed = 2; });
		Transform cam = Obj("Camera", V(0, 5, -20)).Add<CameraMovement1>(c => { c.boat = boat; c.target1 = Points(V(0, 5, -14))[0]; }).transform;
		Menu_Marine_Run troop = Obj("Troop").Add<Menu_Marine_Run>(m => {
			m.boat = boat; m.moveSpeed = 2;
			m.target1 = Points(V(4, 0, 0))[0]; m.target2 = Points(V(4, 4, 0))[0]; m.target3 = Points(V(8, 4, 0))[0];
		});
		troop.gameObject.Add<Animation>();
		Transform heli = Obj("Heli", V(0, 20, 0)).Add<HeliCopterMovement1>(h => {
			h.moveSpeed = 3; h.target1 = Points(V(0, 20, 6))[0]; h.target2 = Points(V(10, 20, 6))[0];
		}).transform;
		// The boat at speed 2 covers its 5 units in about 2.5 s. Until then the camera and troop
		// stay where they started.
		Host.Run(1.5f);
		Assert.False(boat.reachAtPos);
		Assert.Equal(V(0, 5, -20), cam.position);
		Assert.Equal(V(0, 0, 0), troop.transform.position);
		Host.Run(1);
		Assert.True(boat.BoatAtCorner());
		Assert.True(cam.position.z > -20);
		Assert.True(troop.animation.IsPlaying("Run"));
		Host.Run(10);
		Assert.True(Vector3.Distance(cam.position, V(0, 5, -14)) < 1);
		Assert.True(troop.animation.IsPlaying("Fire_standing"));
		Assert.True(Vector3.Distance(troop.transform.position, V(8, 4, 0)) < 1);
		Assert.True(Vector3.Distance(heli.position, V(0, 20, 6)) < 1);
		// A forward x above 0.3 shows the helicopter has begun turning towards target2 at x=10.
		Assert.True(heli.forward.x > 0.3f);
	}

	[Fact]
	public void SkipLoadsTheMainMenuAtOnceAndTheIntroLoadsItByItself() {
		LoadMainMenu menu = Obj("Menu").Add<LoadMainMenu>();
		Host.Frame();
		// The skip button is expected to load the main menu at once.
		Press(menu.skipButton);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Fresh();
		Obj("Menu").Add<LoadMainMenu>();
		ViewLookCamera.endThirdConverstion = true;
		// Whether or not the third conversation flag is raised, the main menu is expected to load
		// between 19.9 s and 20.1 s.
		Host.Run(19.9f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Fresh();
		Obj("Menu").Add<LoadMainMenu>();
		Host.Run(20.1f);
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}
}
