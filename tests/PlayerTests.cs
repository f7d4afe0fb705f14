/*
 * Covers the death fall, the game-over panel, the helicopter flight for each mission, which
 * mission scenery and sounds are active, and the Music and FX preferences, all on GamePlay levels.
 * Death is triggered by writing GameManager.health directly and running frames. The flight is
 * checked frame by frame until each waypoint comes within reach.
 */
using UnityEngine;
using Xunit;
using static Lv;

public class PlayerTests {
	public PlayerTests() { Fresh(); }

	[Fact]
	public void DeathDropsTheHelicopterThenSwapsToTheWreckAndOffersGameOver() {
		GameOverScript panel = null;
		GameManager gm = GamePlay(extra: () => {
			// A radius-25 sphere centred at y=-20 reaches up to y=5, far below the start height of
			// 30. The impact is expected between 1 s and 3.5 s after death.
			Obj("Ground", V(0, -20, -40), "Ground").Add<SphereCollider>(c => c.radius = 25);
			panel = GameObject.Find("GameOver").GetComponent<GameOverScript>();
		});
		PlayerFallen_Script fall = gm.GetComponent<PlayerFallen_Script>();
		GameManager.health = -1;
		Host.Frame();
		Assert.True(GameManager.game_Over);
		Assert.True(Played("death"));
		Assert.Contains("Ad: AdMob interstitial shown", Log);
		Host.Run(1);
		Assert.True(gm.transform.position.y < 30);
		Assert.False(Shows(panel.restartButton));
		Host.Run(2.5f);
		Assert.Contains("Heli Collide to Ground!", Log);
		// On impact the first entry of each array changes: the second camera and the wreck turn
		// on, and the enemies and the helicopter turn off.
		Assert.True(fall.secondCamera[0].activeSelf && fall.destroyHelicopter[0].activeSelf);
		Assert.False(fall.enemies[0].activeSelf || gm.gameObject.activeSelf);
		Assert.True(PlayerFallen_Script.playerDied);
		Assert.True(Shows(panel.menuButton));
		Press(panel.restartButton);
		Host.Frame();
		Assert.False(GameManager.game_Over || PlayerFallen_Script.playerDied);
	}

	[Fact]
	public void GameOverMenuGoesToTheMainMenu() {
		GamePlay();
		GameOverScript panel = GameObject.Find("GameOver").GetComponent<GameOverScript>();
		GameManager.game_Over = PlayerFallen_Script.playerDied = true;
		Host.Frame();
		Press(panel.menuButton);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.True(GoogleMobileAdsDemoScript.chartboostAds);
	}

	[Fact]
	public void HelicopterStartsAtTheMissionsPlaceLoopsItsWaypointsAndStopsWhileFiring() {
		GameManager gm = GamePlay(2, extra: () => Obj("Rotor").Add<rotateHeliCoper>());
		HeliCopterMovement flight = gm.GetComponent<HeliCopterMovement>();
		// Mission 2 uses index 1 of each waypoint array, and the route ends back at target1 to
		// check that the flight loops.
		Transform[] route = { flight.target1[1], flight.target2[1], flight.target3[1], flight.target4[1], flight.target1[1] };
		Transform rotor = GameObject.Find("Rotor").transform;
		Vector3 blade = rotor.forward;
		Host.Frame();
		// The rotor turns 1000 degrees per second, so after one frame the dot of its old and new
		// forward vectors equals cos(1000·FrameTime) in degrees.
		Assert.Equal(System.Math.Cos(1000 * Host.FrameTime * Mathf.Deg2Rad), Vector3.Dot(blade, rotor.forward), 3);
		Assert.Equal(-41, gm.transform.position.z, 0);
		int reached = 0;
		// Allows up to 12000 frames. The waypoints must be reached in order, each one counting
		// once the helicopter is within 1.5 units.
		for (int i = 0; i < 200 * 60 && reached < route.Length; i++) {
			Host.Frame();
			if (Vector3.Distance(gm.transform.position, route[reached].position) < 1.5f) reached++;
		}
		Assert.Equal(route.Length, reached);
		Touch(gm.btn_GUITexture, TouchPhase.Began);
		Vector3 at = gm.transform.position;
		// Firing is expected to hold the helicopter for about 3 s.
		Host.Run(2.9f);
		Assert.Equal(at, gm.transform.position);
		Host.Run(0.2f);
		Assert.NotEqual(at, gm.transform.position);
	}

	[Fact]
	public void OnlyTheSelectedMissionsSceneryShowsAndItsSoundsPlay() {
		GameObject[] scenes = null;
		GameObject snow = null;
		GamePlay(2, extra: () => {
			scenes = Objs(4, true);
			Obj("Missions").Add<MissionHandler>(m => m.scenes = scenes);
			snow = Obj("Snow");
			snow.Add<DisapearSnowFall>();
			GameObject music = Obj("Music");
			music.Add<AudioSource>(a => a.clip = Clip("music"));
			music.Add<MissionSounds>(m => { m.helicopter01 = Clip("heli"); m.helicopter02 = Clip("heli"); m.helicopter03 = Clip("heli"); });
			Obj("Background").Add<AudioSource>(a => a.clip = Clip("background")).gameObject.Add<AudioPlay>();
		});
		// Every clip is expected to play during the load frame.
		Assert.True(Played("music") && Played("heli") && Played("background") && Played("helicopter"));
		Host.Frame();
		Assert.False(Played("background"));
		// SelectMission 2 activates only scenes[1] and hides the snow. Host.Load reruns extra, so
		// after the reload snow refers to the new Snow object, which is shown for mission 1.
		Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(scenes, s => s.activeSelf));
		Assert.False(snow.activeSelf);
		PlayerPrefs.SetInt("SelectMission", 1);
		Host.Load("GamePlay");
		Host.Frame();
		Assert.True(snow.activeSelf);
	}

	[Fact]
	public void MusicAndFxPreferencesSilenceTheirSounds() {
		// Setting Music and FX to 1 is expected to silence every sound here, through the load, a
		// kill and a death.
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("FX", 1);
		GameManager gm = GamePlay(extra: () => {
			GameObject music = Obj("Music");
			music.Add<AudioSource>(a => a.clip = Clip("music"));
			music.Add<MissionSounds>(m => m.helicopter01 = m.helicopter02 = m.helicopter03 = Clip("heli"));
			music.Add<AudioPlay>();
			GameObject blast = Obj("Blast");
			blast.Add<AudioSource>();
			blast.Add<DieTimer>(d => d.blastClip = Clip("blast"));
			blast.Add<Explosive>(x => x.missileLaunch = Clip("launch"));
		});
		Assert.Empty(Host.Played);
		Shoot(gm, GameObject.FindGameObjectWithTag("Enemy"));
		Assert.Equal(1, GameManager.score);
		Assert.Empty(Host.Played);
		GameManager.health = -1;
		Host.Frame();
		Assert.True(GameManager.game_Over);
		Assert.Empty(Host.Played);
	}
}
