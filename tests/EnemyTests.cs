/*
 * Checks each enemy script's firing and movement timing in a GamePlay level that has no default
 * enemies. Each test adds one enemy, configures its script through the troop callback and advances
 * simulated time with Host.Run. It then reads the shared static GameManager.health, the number of
 * Blood-tagged objects and the animation that is playing. Fresh in the constructor resets the host
 * for every test instance.
 */
using UnityEngine;
using Xunit;
using static Lv;

public class EnemyTests {
	/// <summary>
	/// The Blood prefab of the current level. It is assigned inside the level builder, so it can
	/// only be read from the troop callback or after the level has loaded.
	/// </summary>
	GameObject blood;
	public EnemyTests() { Fresh(); }

	/// <summary>
	/// Sets enemies to 0 so the single enemy placed at at is the only one in the level, and at
	/// defaults to the origin. The blood prefab is created before troop runs, so troop's lambdas
	/// can hand it to the script.
	/// </summary>
	GameManager Level(System.Action<GameObject> troop, Vector3 at = default) {
		return GamePlay(enemies: 0, extra: () => {
			blood = Prefab("Blood");
			troop(Enemy(at));
		});
	}

	[Fact]
	public void GunTroopFiresOnceTheFireButtonWasPressed() {
		Marine_Troop_gun troop = null;
		GameManager gm = Level(e => troop = e.Add<Marine_Troop_gun>(t => t.blood = blood));
		// A second without any touch shows the troop does not fire on its own, so health stays at
		// 200.
		Host.Run(1);
		Assert.Equal(200, GameManager.health);
		Touch(gm.btn_GUITexture, TouchPhase.Began);
		Host.Run(1.25f);
		Assert.Equal(198, GameManager.health);
		Assert.Equal(2, Count("Blood"));
		Assert.True(troop.animation.IsPlaying("MG_TwoHhands_shooting_staying"));
	}

	[Fact]
	public void WalkingTroopPatrolsThenStopsAndFires() {
		Transform troop = null;
		GameManager gm = Level(e => troop = e.Add<Marine_Troop_gunWalk>(w => {
			w.blood = blood;
			// Points makes one Transform per vector, and [0] takes that single waypoint. The troop
			// patrols between x=5 and x=-5.
			w.target1 = Points(V(5, 0, 0))[0];
			w.target2 = Points(V(-5, 0, 0))[0];
		}).transform);
		Host.Run(2);
		float x = troop.position.x;
		// After 2 s the troop is expected past x=3 on its way to target1, and one second later it
		// should be heading back towards target2.
		Assert.True(x > 3);
		Host.Run(1);
		Assert.True(troop.position.x < x);
		Assert.Equal(200, GameManager.health);
		Touch(gm.btn_GUITexture, TouchPhase.Began);
		// The position is taken right after the press, and the troop must hold still there while
		// it fires.
		Vector3 at = troop.position;
		Host.Run(1);
		Assert.Equal(at, troop.position);
		Assert.Equal(198, GameManager.health);
		Assert.Equal(2, Count("Blood"));
	}

	[Fact]
	public void StairTroopWalksItsElevenPointsThenFires() {
		Transform[] points = null;
		Marine_Troop_gunStrairs troop = null;
		Level(e => {
			// There are twelve waypoints that zigzag in x and rise one unit in y per step.
			// points[0] goes to target and points[1] to points[11] go to target1 to target11.
			points = Points(V(0, 0, 3), V(3, 0, 3), V(3, 1, 6), V(0, 2, 6), V(0, 3, 9), V(3, 4, 9), V(3, 5, 12), V(0, 6, 12),
				V(0, 7, 15), V(3, 8, 15), V(3, 9, 18), V(0, 10, 18));
			troop = e.Add<Marine_Troop_gunStrairs>(s => {
				s.target = points[0]; s.target1 = points[1]; s.target2 = points[2]; s.target3 = points[3];
				s.target4 = points[4]; s.target5 = points[5]; s.target6 = points[6]; s.target7 = points[7];
				s.target8 = points[8]; s.target9 = points[9]; s.target10 = points[10]; s.target11 = points[11];
				// Lv.Player tags the helicopter "Player", and GamePlay's builder creates it before
				// extra runs, so this lookup finds it.
				s.playerTarget = GameObject.FindGameObjectWithTag("Player").transform;
			});
		});
		Host.Run(5);
		Assert.Equal(200, GameManager.health);
		Host.Run(15);
		Assert.True(Vector3.Distance(troop.transform.position, points[11].position) < 1);
		Assert.True(troop.animation.IsPlaying("MG_OneHand_shooting_staying"));
		float health = GameManager.health;
		Assert.True(health < 200);
		// Once the troop stands at points[11] and fires, each further 0.95 s is expected to cost
		// exactly one health point.
		Host.Run(0.95f);
		Assert.Equal(health - 1, GameManager.health);
	}

	[Fact]
	public void RifleTroopWaitsForTheBoatThenRunsClimbsRunsAndFires() {
		MoveBoats boat = null;
		Marine_Troop_rifle troop = null;
		Level(e => {
			Obj("Terrain").Add<Terrain>();
			// The boat starts 3 units short of its only target. The troop stays at the origin
			// until BoatAtCorner reports the boat there.
			boat = Obj("Boat", V(0, 0, -5)).Add<MoveBoats>(b => b.target1 = Points(V(0, 0, -2))[0]);
			troop = e.Add<Marine_Troop_rifle>(r => {
				r.blood = blood; r.boat = boat; r.moveSpeed = 2;
				r.target1 = Points(V(4, 0, 0))[0]; r.target2 = Points(V(4, 5, 0))[0]; r.target3 = Points(V(8, 5, 0))[0];
			});
		});
		Assert.Equal(V(0, 0, 0), troop.transform.position);
		Host.Run(1.9f);
		Assert.Equal(V(0, 0, 0), troop.transform.position);
		Host.Run(0.5f);
		Assert.True(boat.BoatAtCorner());
		Assert.True(troop.animation.IsPlaying("Run"));
		Host.Run(1.5f);
		Assert.True(troop.animation.IsPlaying("Climbing_ladder_up"));
		Assert.Equal(200, GameManager.health);
		Host.Run(4);
		Assert.True(troop.animation.IsPlaying("Fire_standing"));
		// Health is expected to fall in steps of 4 from 200, so whatever remains is a multiple of
		// 4.
		Assert.True(GameManager.health < 200 && GameManager.health % 4 == 0);
		Assert.True(Count("Blood") > 0);
	}

	[Fact]
	public void GatlingFiresTwentyAShotEveryOneAndAHalfSeconds() {
		Marine_Gatline gun = null;
		Level(e => gun = e.Add<Marine_Gatline>(g => g.blood = blood));
		// The first 20-point shot is expected during GamePlay's opening frame, so health already
		// reads 180. The next shot lands between 1.45 s and 1.55 s.
		Assert.Equal(180, GameManager.health);
		Host.Run(1.45f);
		Assert.Equal(180, GameManager.health);
		Assert.True(gun.animation.IsPlaying("MRG_FireReady_standing"));
		Host.Run(0.1f);
		Assert.Equal(160, GameManager.health);
		Assert.Equal(2, Count("Blood"));
	}

	[Fact]
	public void ParachuteManDescendsLandsAndFires() {
		Marine_Parashute man = null;
		Level(e => {
			// Three child parts sit under the enemy. After landing one is expected gone, which
			// leaves childCount at 2.
			for (int i = 0; i < 3; i++) Obj("Part", e.transform.position, null, e);
			// Gravity is off, so only the script moves the man down from y=40.
			e.Add<Rigidbody>(r => r.useGravity = false);
			man = e.Add<Marine_Parashute>(p => { p.blood = blood; p.target1 = Obj("Landing", V(0, 0, 0)); });
		}, V(0, 40, 0));
		Host.Run(1);
		Assert.Equal(200, GameManager.health);
		Assert.True(man.transform.position.y < 40);
		Host.Run(1.1f);
		Assert.Equal(199, GameManager.health);
		Assert.True(man.animation.IsPlaying("Fire_standing"));
		// The Rigidbody is expected to be removed on landing.
		Assert.Null(man.rigidbody);
		Host.Run(0.5f);
		Assert.Equal(2, man.transform.childCount);
		Host.Run(1.2f);
		Assert.Equal(198, GameManager.health);
		Assert.Equal(2, Count("Blood"));
	}

	[Fact]
	public void ParatroopersAreEnabledOnTheTimerThreeAtMost() {
		// Four objects start inactive. With time 4, the first is expected on at about 1 s, the
		// second about 4 s later, the third within 20 s more and the fourth never.
		GameObject[] men = Objs(4, false);
		Obj("Para").Add<EnableParaMans>(p => { p.ParashuteMans = men; p.time = 4; });
		Host.Run(0.9f);
		Assert.False(men[0].activeSelf);
		Host.Run(0.2f);
		Assert.True(men[0].activeSelf);
		Assert.False(men[1].activeSelf);
		Host.Run(4);
		Assert.True(men[1].activeSelf);
		Host.Run(20);
		Assert.True(men[2].activeSelf);
		Assert.False(men[3].activeSelf);
	}
}
