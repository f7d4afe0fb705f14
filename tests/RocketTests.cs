/*
 * Tests the rocket marine's launcher, the guided missile and Explosive blasts. Level builds a
 * GamePlay level in which an enemy at x=-20 owns a Marine_RocketGun. A separate Launcher Weapon at
 * (0,30,0) fires the Missile prefab, and RocketMan_Looking on the player links the launcher and
 * the man. With guided, the player gets a Health component and the missile gets blast and homing
 * scripts.
 */
using UnityEngine;
using Xunit;
using static Lv;

public class RocketTests {
	Weapon launcher;
	/// <summary>
	/// Assigned inside the level builder, so each load refreshes them.
	/// </summary>
	GameObject man, player;
	public RocketTests() { Fresh(); }

	// A rocket man whose launcher, beside him, fires missiles along z.
	GameManager Level(bool guided) {
		return GamePlay(extra: () => {
			player = GameObject.FindGameObjectWithTag("Player");
			GameObject missile = Prefab("Missile");
			missile.Add<Rigidbody>(r => r.useGravity = false);
			if (guided) {
				player.Add<Health>(h => h.HP = 1000);
				missile.Add<SphereCollider>();
				missile.Add<AudioSource>();
				missile.Add<Explosive>(x => { x.blastRadius = 5; x.lifeTime = 20; x.missileLaunch = Clip("launch"); });
				missile.Add<MissileGuidance>(m => m.activateTime = 1);
			}
			man = Enemy(V(-20, 30, 0));
			Marine_RocketGun gun = man.Add<Marine_RocketGun>();
			GameObject head = Obj("Launcher", V(0, 30, 0));
			launcher = head.Add<Weapon>(w => {
				w.weaponType = Weapon.WeaponType.MissileLauncher; w.ammoType = Weapon.AmmoType.Projectile;
				// With weaponFireTime 1, shots are expected about every 1.5 s: the first between
				// 1.4 s and 1.5 s, the next 1.45 s to 1.55 s after it.
				w.roc_gun = gun; w.hitted = man.GetComponent<Hit_Body>(); w.weaponFireTime = 1;
				w.BulletPrefab = missile; w.recoil = false; w.Head = head; w.Damage = 30;
				w.lockTarget = guided; w.enemyTags = new[] { "Player" };
			});
			player.Add<RocketMan_Looking>(r => {
				r.rocketManWeaponM1 = new[] { launcher };
				r.rocketManM1 = new[] { man.transform };
				r.fpsScript = player.Add<FPSInputController>();
			});
		});
	}

	[Fact]
	public void RocketManFiresEveryWeaponFireTimeAndAHalfAndThePlayerTurnsToHim() {
		Level(false);
		Assert.True(man.animation.IsPlaying("MRG_Fire_squat"));
		Host.Frame();
		Assert.True(man.animation.IsPlaying("MRG_FireReady_squat"));
		Host.Run(1.4f);
		Assert.Equal(0, Count("Missile"));
		Assert.True(launcher.weaponActived);
		Assert.False(player.GetComponent<FPSInputController>().enabled);
		// The player must face the rocket man while the FPS controller is disabled.
		Assert.True(Vector3.Dot(player.transform.forward, (man.transform.position - player.transform.position).normalized) > 0.999f);
		Host.Run(0.1f);
		Assert.Equal(1, Count("Missile"));
		Host.Run(1.45f);
		Assert.Equal(1, Count("Missile"));
		Host.Run(0.1f);
		Assert.Equal(2, Count("Missile"));
	}

	[Fact]
	public void LauncherStopsOnceItsBodyIsKilledOrTheGameIsOver() {
		GameManager gm = Level(false);
		// Killing the man, or a game over, is expected to stop all launches.
		Shoot(gm, man);
		Assert.False(man);
		Host.Run(4);
		Assert.Equal(0, Count("Missile"));
		Fresh();
		Level(false);
		GameManager.health = -1;
		Host.Run(4);
		Assert.Equal(0, Count("Missile"));
	}

	[Fact]
	public void GuidedMissileHomesOnThePlayerAndItsBlastEndsTheGame() {
		Level(true);
		while (Count("Missile") == 0) Host.Frame();
		Host.Frame();
		Assert.True(Played("launch"));
		GameObject missile = GameObject.FindGameObjectWithTag("Missile");
		Host.Run(1);
		// Within its first second the missile is expected to pass z=40.
		Assert.True(missile.transform.position.z > 40);
		for (int i = 0; i < 600 && missile; i++) Host.Frame();
		Assert.False(missile);
		Host.Frame();
		// The blast takes 30 off the 1000 HP and ends the game, setting health to -1.
		Assert.Equal(970, player.GetComponent<Health>().HP);
		Assert.True(GameManager.powerEnded && GameManager.game_Over);
		Assert.Equal(-1, GameManager.health);
	}

	[Fact]
	public void ExplosiveGoesOffOnItsTimerOrOnACollisionAndHurtsOnlyThePlayer() {
		player = Player(V(0, 0, 0));
		Health health = player.Add<Health>(h => h.HP = 100);
		Rigidbody body = player.Add<Rigidbody>(r => r.useGravity = false);
		Health enemy = Enemy(V(-3, 0, 0)).GetComponent<Health>();
		GameObject blast = Prefab("Blast");
		GameObject bomb = Obj("Bomb", V(3, 0, 0));
		bomb.Add<AudioSource>();
		// The bomb at x=3 is 3 units from the player but 6 from the enemy at x=-3. Only the player
		// is inside the radius of 5, so it loses 40 HP and is pushed towards -x.
		bomb.Add<Explosive>(x => { x.blastRadius = 5; x.lifeTime = 1; x.damage = 40; x.force = 10; x.Effect = blast; });
		Host.Run(0.9f);
		Assert.Equal(100, health.HP);
		Host.Run(0.2f);
		Assert.Equal(60, health.HP);
		Assert.Equal(100, enemy.HP);
		Assert.True(body.velocity.x < 0);
		Assert.False(bomb);
		Assert.Equal(1, Count("Blast"));
		Assert.True(GameManager.powerEnded);

		// The ground sphere's top is at y=0. The falling shell hits it and explodes on collision
		// well before its 10 s lifetime. The player, 50 units away, is out of range and keeps 60
		// HP.
		Obj("Ground", V(50, -10, 0), "Ground").Add<SphereCollider>(c => c.radius = 10);
		GameObject shell = Obj("Shell", V(50, 5, 0));
		shell.Add<AudioSource>();
		shell.Add<SphereCollider>();
		shell.Add<Rigidbody>();
		shell.Add<Explosive>(x => { x.blastRadius = 5; x.lifeTime = 10; x.detonation = Explosive.Detonation.CollisionBased; x.Effect = blast; });
		Host.Run(2);
		Assert.Equal(2, Count("Blast"));
		Assert.Equal(60, health.HP);
		Assert.False(shell);
	}
}
