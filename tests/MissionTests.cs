/*
 * Exercises GameManager and EnemyCounter in GamePlay. It covers the reset at mission start, the
 * HUD, the fire, hold and zoom controls, the pause panel and mission completion. Each test acts
 * through touches and OnGUI button presses as a player would. It then reads the statics for
 * health, score and the pause and completion flags, along with Time.timeScale and the loaded level
 * name.
 */
using UnityEngine;
using Xunit;
using static Lv;

public class MissionTests {
	public MissionTests() { Fresh(); }

	/// <summary>
	/// Matches by reference, so the health bar is found by the very Texture2D that GamePlay
	/// assigned.
	/// </summary>
	static GUI.Item Drawn(Texture image) { return Host.Drawn.Find(i => i.image == image); }
	static GUI.Item Hud() { return Host.Drawn.Find(i => i.kind == "Label"); }

	[Fact]
	public void MissionStartResetsStateAndHudShowsHealthAndEnemies() {
		// These stale statics are expected to be reset when the level starts.
		GameManager.health = 3; GameManager.level_Complete = GameManager.game_Over = GameManager.game_pause = true;
		GameManager gm = GamePlay(enemies: 3);
		Assert.Equal(200, GameManager.health);
		Assert.False(GameManager.level_Complete || GameManager.game_Over || GameManager.game_pause);
		// The bar's width tracks health: 200 at first and 150 after the change.
		Assert.Equal(200, Drawn(gm.health_Bar).position.width);
		Assert.Equal("Enemy:0/3", Hud().text);
		GameManager.health = 150;
		Object.Destroy(GameObject.FindGameObjectWithTag("Enemy"));
		Host.Frame(); Host.Frame();
		Assert.Equal(150, Drawn(gm.health_Bar).position.width);
		// A destroyed enemy lowers EnemyCounter.enemies to 2, but the HUD keeps the total of 3 and
		// shows 0 kills because nothing was shot.
		Assert.Equal(2, EnemyCounter.enemies);
		Assert.Equal("Enemy:0/3", Hud().text);
	}

	[Fact]
	public void FireButtonKillsTheEnemyUnderTheAim() {
		GameManager gm = GamePlay();
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Hit_Body body = enemy.GetComponent<Hit_Body>();
		// The pressed texture, the attack and helicopter-stop flags, the kill and the shot sound
		// are all expected within the frame of the first touch.
		Shoot(gm, enemy);
		Assert.Same(gm.btn_Textures[1], gm.btn_GUITexture.texture);
		Assert.True(GameManager.emeniesStartAttack && GameManager.fireStopHeli);
		Assert.True(body.killed);
		Assert.True(Played("shot"));
		Touch(gm.btn_GUITexture, TouchPhase.Ended);
		Assert.Same(gm.btn_Textures[0], gm.btn_GUITexture.texture);
		// A destroyed Unity object converts to false, so this confirms the enemy is gone.
		Assert.False(enemy);
		Assert.Equal(1, GameManager.score);
		Assert.Equal("Enemy:1/2", Hud().text);
		// fireStopHeli is expected to clear between 2.9 s and 3.1 s after the shot.
		Host.Run(2.9f);
		Assert.True(GameManager.fireStopHeli);
		Host.Run(0.2f);
		Assert.False(GameManager.fireStopHeli);
	}

	[Fact]
	public void ShotsKillOnlyAHitBodyOnceAndKeepTheFireInterval() {
		GameManager gm = GamePlay();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// The camera's starting aim misses both enemies, which stand off to its side, so the first
		// touch kills nothing.
		Touch(gm.btn_GUITexture, TouchPhase.Began);
		Assert.Equal(0, GameManager.score);
		Assert.False(enemies[0].GetComponent<Hit_Body>().killed);
		Object.Destroy(enemies[1].GetComponent<Hit_Body>());
		Camera.main.transform.LookAt(enemies[1].transform);
		// Without a Hit_Body, enemies[1] survives even when it is aimed at.
		Touch(gm.btn_GUITexture, TouchPhase.Stationary);
		Assert.True(enemies[1]);
		Camera.main.transform.LookAt(enemies[0].transform);
		// enemies[0] survives this touch, which comes too soon after the last shot. Half a second
		// later the next touch kills it.
		Touch(gm.btn_GUITexture, TouchPhase.Stationary);
		Assert.True(enemies[0]);
		Host.Run(0.5f);
		Touch(gm.btn_GUITexture, TouchPhase.Stationary);
		Assert.False(enemies[0]);
		Host.Frame();
		Assert.Equal(1, GameManager.score);
		Assert.Equal(1, EnemyCounter.enemies);
	}

	[Fact]
	public void HoldButtonHoldsTheHelicopterUntilTwoSecondsAfterTheRelease() {
		GameManager gm = GamePlay();
		Touch(gm.btnHold_GUITexture, TouchPhase.Began);
		Assert.Same(gm.btnHold_Textures[1], gm.btnHold_GUITexture.texture);
		Vector3 at = gm.transform.position;
		// Sixty held frames keep the helicopter fixed in place.
		for (int i = 0; i < 60; i++) Touch(gm.btnHold_GUITexture, TouchPhase.Stationary);
		Touch(gm.btnHold_GUITexture, TouchPhase.Ended);
		Host.Run(1.9f);
		// The hold lasts about 2 s after release: it is still on at 1.9 s and off at 2.1 s.
		Assert.True(GameManager.holdHeliCoper);
		Assert.Equal(at, gm.transform.position);
		Host.Run(0.2f);
		Assert.False(GameManager.holdHeliCoper);
		Host.Frame();
		Assert.NotEqual(at, gm.transform.position);
	}

	[Fact]
	public void ZoomButtonGoesInFurtherInAndBackOut() {
		GameManager gm = GamePlay();
		// The zoom button cycles the field of view from 60 to 30, then to 15, then back to 60.
		Press(gm.zoomButton);
		Assert.Equal(30, Camera.main.fieldOfView);
		Press(gm.zoomButton);
		Assert.Equal(15, Camera.main.fieldOfView);
		Press(gm.zoomButton);
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void PauseFreezesTimeAndAsksForAds() {
		GameManager gm = GamePlay();
		Press(gm.pauseButton);
		Assert.True(GameManager.game_pause);
		// Pausing is expected to log both ad lines.
		Assert.Contains("Ad: Heyzap video shown", Log);
		Assert.Contains("Ad: Heyzap interstitial shown", Log);
		float time = Time.time;
		Vector3 at = gm.transform.position;
		Host.Run(1);
		// With timeScale at 0, Host.Run advances no game time and the helicopter stays put.
		Assert.Equal(time, Time.time);
		Assert.Equal(at, gm.transform.position);
		Assert.True(Shows(gm.resumeButton));
		Assert.False(Shows(gm.zoomButton));
	}

	[Fact]
	public void PausePanelButtons() {
		GameManager gm = GamePlay();
		Press(gm.pauseButton);
		Press(gm.resumeButton);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameManager.game_pause);
		Host.Frame();
		Press(gm.pauseButton);
		GameManager.score = 1;
		Press(gm.restartButton);
		Host.Frame();
		Assert.Equal(0, GameManager.score);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Restart reloads GamePlay, which creates a new GameManager, so its buttons have to be
		// fetched again.
		gm = GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>();
		Press(gm.pauseButton);
		Press(gm.menuButton);
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.True(GoogleMobileAdsDemoScript.chartboostAds);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissionCompletesAfterASecondAndNextUnlocksTheNextMission() {
		// Mission 3 with one enemy: shooting it completes the mission between 0.9 s and 1.1 s
		// later.
		GameManager gm = GamePlay(3, 1);
		Shoot(gm, GameObject.FindGameObjectWithTag("Enemy"));
		Host.Run(0.9f);
		Assert.False(GameManager.level_Complete);
		Host.Run(0.2f);
		Assert.True(GameManager.level_Complete);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ad: Chartboost interstitial shown", Log);
		Assert.True(Shows(gm.nextButton));
		Press(gm.nextButton);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Next raises SelectMission to 4 and sets Mission4 to 1. The reload reuses the registered
		// builder, so one enemy comes back and the helicopter starts near z=-43.
		Assert.Equal(4, PlayerPrefs.GetInt("SelectMission"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission4"));
		Assert.Equal(1, Time.timeScale);
		Host.Frame();
		Assert.Equal(-43, GameObject.FindGameObjectWithTag("Player").transform.position.z, 1);
		Assert.Equal(1, Count("Enemy"));
	}

	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void CompletePanelOffersNextBelowMissionFourAndMenuHigherAtIt(int mission) {
		// With no enemies, completion comes at about 1 s. At mission 4 there is no Next button,
		// and the menu button moves up from y 500 to 380.
		GameManager gm = GamePlay(mission, 0);
		Host.Run(1.1f);
		Assert.Equal(mission < 4, Shows(gm.nextButton));
		Assert.Equal(mission < 4 ? 500 : 380, Host.Drawn.Find(i => i.style == gm.menuButton).position.y);
		Press(gm.restartButton);
		Host.Frame();
		Assert.False(GameManager.level_Complete);
		Assert.Equal(mission, PlayerPrefs.GetInt("SelectMission"));
	}

	[Fact]
	public void CompletionWaitsForTheEnemyCountersFirstCount() {
		// Zeroed before load. Completion must wait until the counter's first count sets
		// Totalenemies to 2, so a stale zero cannot finish the mission.
		EnemyCounter.enemies = 0;
		GamePlay();
		Host.Run(2);
		Assert.False(GameManager.level_Complete);
		Assert.Equal(2, EnemyCounter.Totalenemies);
	}
}
