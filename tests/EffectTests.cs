/*
 * Runs effect, ambient and spawning scripts in Host frames and checks their timing, motion and
 * messages. Timed checks bracket each deadline with Host.Run steps just before and after it.
 * Motion checks compare positions with the placed waypoints and bounds.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Lv;

public class EffectTests {
	public EffectTests() { Fresh(); }

	[Fact]
	public void MenuSoldiersLoopAndFireLyingOrDescendingAndTheLeadboltGoes() {
		Obj("Terrain").Add<Terrain>();
		Obj("Player", V(0, 0, 30), "Player");
		Obj("LeadboltController");
		Obj("Ads").Add<DestoryLeadBolt>();
		Transform[] points = Points(V(3, 0, 0), V(3, 0, 3), V(0, 0, 3));
		Menu_EnemyRun run = Obj("Runner").Add<Menu_EnemyRun>(r => { r.target1 = points[0]; r.target2 = points[1]; r.target3 = points[2]; });
		Inro_Menu_EnemyRun intro = Obj("IntroRunner").Add<Inro_Menu_EnemyRun>(r => { r.target1 = points[0]; r.target2 = points[1]; r.target3 = points[2]; });
		Animation lying = Obj("Lying").Add<Animation>();
		lying.gameObject.Add<Menu_Marine_LyDown>();
		MenuMarine_Parashute para = Obj("Para", V(0, 40, 0)).Add<MenuMarine_Parashute>(p => p.target1 = Obj("Landing"));
		foreach (Component c in new Component[] { run, intro, para }) c.gameObject.Add<Animation>();
		// Health starts at 200 so that the soldiers' fire can be seen lowering it.
		GameManager.health = 200;
		// At 2.9 s the leadbolt controller is still there, the lying marine fires at half speed,
		// the parachutist has dropped from 40 to below 35, and health has fallen. By 3.1 s the
		// controller is gone.
		Host.Run(2.9f);
		Assert.NotNull(GameObject.Find("LeadboltController"));
		Assert.True(lying.IsPlaying("Fire_lying"));
		Assert.Equal(0.5f, lying["Fire_lying"].speed);
		Assert.True(para.animation.IsPlaying("Fire_standing") && para.transform.position.y < 35);
		Assert.True(GameManager.health < 200);
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("LeadboltController"));
		// Both runners hold still while firing for the next 2.5 s, and 1.5 s later they are
		// running again.
		MonoBehaviour[] runners = { run, intro };
		Vector3[] at = System.Array.ConvertAll(runners, r => r.transform.position);
		Host.Run(2.5f);
		for (int i = 0; i < 2; i++) {
			Assert.True(runners[i].animation.IsPlaying("Fire_standing"));
			Assert.Equal(at[i], runners[i].transform.position);
		}
		Host.Run(1.5f);
		for (int i = 0; i < 2; i++) Assert.True(runners[i].animation.IsPlaying("Run") && runners[i].transform.position != at[i]);
		// The intro runner's loop visits target2, then target3, then target1. It gets up to 1800
		// frames to come within 1 unit of all three in turn.
		Transform[] route = { points[1], points[2], points[0] };
		int reached = 0;
		for (int i = 0; i < 30 * 60 && reached < 3; i++) {
			Host.Frame();
			if (Vector3.Distance(intro.transform.position, route[reached].position) < 1) reached++;
		}
		Assert.Equal(3, reached);
	}

	[Fact]
	public void ExplosionsThrowTheirPiecesAndTimersRemoveTheirObjects() {
		GameObject piece = Prefab("Piece");
		piece.Add<Rigidbody>(r => r.useGravity = false);
		GameObject mine = Obj("Mine");
		mine.Add<Explode>(e => { e.BlastPiece = piece; e.amount = 6; e.scale = 3; e.force = 100; e.lifetime = 1; });
		GameObject fire = Obj("Fire");
		fire.Add<AudioSource>();
		fire.Add<DieTimer>(d => { d.blastClip = Clip("blast"); d.dieTime = 2; });
		GameObject smoke = Obj("Smoke");
		smoke.Add<destoryTime>(d => d.destroyTime = 3);
		Host.Frame();
		Assert.True(Played("blast"));
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Piece");
		Assert.Equal(6, pieces.Length);
		foreach (GameObject p in pieces) {
			// Pieces are scaled between 1 and 3, and any piece away from the origin flies outward
			// from it.
			Assert.InRange(p.transform.localScale.x, 1, 3);
			if (p.transform.position != Vector3.zero) Assert.True(Vector3.Dot(p.rigidbody.velocity, p.transform.position) > 0);
		}
		// Each timer is bracketed. The mine's lifetime of 1 s puts it alive at 0.95 and gone at
		// 1.05. The fire's dieTime of 2 s removes it by 2.05. The smoke's destroyTime of 3 s keeps
		// it at 2.05 and removes it by 3.05. By 5.05 s no piece remains.
		Host.Run(0.95f);
		Assert.True(mine);
		Host.Run(0.1f);
		Assert.False(mine);
		Host.Run(1);
		Assert.False(fire);
		Assert.True(smoke);
		Host.Run(1);
		Assert.False(smoke);
		Host.Run(2);
		Assert.Equal(0, Count("Piece"));
	}

	[Fact]
	public void BulletPlacesItsDecalAtTheHitBoundToTheTargetAndDies() {
		Obj("Camera", default, "MainCamera").Add<Camera>();
		GameObject target = Obj("Target", V(0, 0, 10));
		target.Add<SphereCollider>();
		GameObject decal = Prefab("Decal");
		GameObject bullet = Prefab("Bullet");
		bullet.Add<GenericBullet>(b => { b.bulletHoleDecal = decal; b.dieTime = 2; });
		GameObject gun = Obj("Gun");
		gun.Add<Weapon>(w => { w.weaponType = Weapon.WeaponType.GatlingGun; w.Head = gun; w.BulletPrefab = bullet; w.FireRate = 10; w.recoil = false; });
		Host.Frame(); Host.Frame();
		GameObject hole = GameObject.FindGameObjectWithTag("Decal");
		// The target keeps the default radius 0.5, so the ray from the gun at the origin meets it
		// at z 9.5. The decal sits 0.1 closer at 9.4, is parented to the target and faces back
		// along −z.
		Assert.True(Vector3.Distance(hole.transform.position, V(0, 0, 9.4f)) < 0.01f);
		Assert.Same(target.transform, hole.transform.parent);
		Assert.True(Vector3.Dot(hole.transform.forward, V(0, 0, -1)) > 0.99f);
		// After dieTime 2 the bullets are gone, while the decal stays.
		Host.Run(2);
		Assert.Equal(0, Count("Bullet"));
		Assert.Equal(1, Count("Decal"));
	}

	[Fact]
	public void ProjectedAndColourEffectsAnimateAndPulse() {
		Texture2D[] frames = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Projector projector = Obj("Projector").Add<Projector>(p => p.material = new Material(new Shader()));
		projector.gameObject.Add<AnimatedProjector>(a => { a.frames = frames; a.fps = 30; });
		GameObject cam = Obj("Camera", default, "MainCamera");
		cam.Add<Camera>();
		Texture ramp = new Texture2D(256, 1);
		ColorCorrectionEffect effect = cam.Add<ColorCorrectionEffect>(c => { c.textureRamp = ramp; c.shader = new Shader(); });
		Transform mark = Obj("Mark").Add<BlinkingMark>().transform;
		var shown = new System.Collections.Generic.List<Texture>();
		// At fps 30, each of the three frames holds for two host frames, so eight frames show 0,
		// 0, 1, 1, 2, 2, 0, 0.
		for (int i = 0; i < 8; i++) { Host.Frame(); shown.Add(projector.material.GetTexture("_ShadowTex")); }
		Assert.Equal(new Texture[] { frames[0], frames[0], frames[1], frames[1], frames[2], frames[2], frames[0], frames[0] }, shown);
		// material is a non-public property on ImageEffectBase, so it is read through reflection.
		Material material = (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
		Assert.Same(ramp, material.GetTexture("_RampTex"));
		// The mark grows along x first and then shrinks back, while its y scale stays 1.
		Host.Run(0.35f);
		float grown = mark.localScale.x;
		Assert.True(grown > 1);
		Host.Run(0.5f);
		Assert.True(mark.localScale.x < grown && mark.localScale.y == 1);
	}

	[Fact]
	public void AmbientFishCloudsAndBotMove() {
		Vector3 start = V(20, -3, -20);
		FishMovements fish = Obj("Fish", start).Add<FishMovements>(f => f.maxDist = 5);
		fish.gameObject.Add<SphereCollider>();
		GameObject god = Obj("God", V(1, 2, 3));
		Transform cloud = Obj("Cloud", V(0, 50, 0)).Add<SurroundClouds>().transform;
		Obj("Ground", V(0, -100, 30), "Ground").Add<SphereCollider>(c => c.radius = 100);
		GameObject bot = Obj("Bot", V(0, 60, 30));
		Rigidbody body = bot.Add<Rigidbody>(r => r.drag = 2);
		bot.Add<Bot>(b => { b.thrusters = new[] { Obj("Thruster", V(0, 60, 30), null, bot).transform }; b.thrusterDistance = 10; b.thrusterStrength = 2000; });
		// The ground sphere's top is at y 0 (centre −100, radius 100). The bot starts at 60,
		// beyond thrusterDistance 10, so its drag is 0. After 600 frames it hovers between 5 and
		// 10 with its drag back at 2.
		Host.Run(0.5f);
		Assert.Equal(0, body.drag);
		// The cloud follows God's x and z but keeps its own height of 50.
		Assert.Equal(V(1, 50, 3), cloud.position);
		god.transform.position = V(7, 0, 8);
		for (int i = 0; i < 600; i++) {
			Host.Frame();
			// The fish stays within 5 of its start on the plane y −3.
			Assert.True(Vector3.Distance(fish.transform.position, start) <= 5.01f && fish.transform.position.y == -3);
		}
		Assert.Equal(V(7, 50, 8), cloud.position);
		Assert.Equal(2, body.drag);
		Assert.InRange(bot.transform.position.y, 5, 10);
		// The rock starts 3 to +x and moves at −20, so it closes to overlap (centres under 1
		// apart) in about 0.1 s. The fish's new target must be within 5 of x 20 and below 16,
		// which puts its x in [15, 16).
		GameObject rock = Obj("Rock", fish.transform.position + V(3, 0, 0));
		rock.Add<SphereCollider>();
		rock.Add<Rigidbody>(r => { r.useGravity = false; r.velocity = V(-20, 0, 0); });
		Host.Run(0.2f);
		Assert.Contains("Collision", Log);
		Assert.True(Vector3.Distance(fish.rndShift, start) <= 5.01f && fish.rndShift.x < 16 && fish.rndShift.y == -3);
	}

	[Fact]
	public void SpawnersKeepTheirAmountAroundThemAndMakeThePlayer() {
		GameObject fish = Prefab("Fish");
		GameObject spawner = Obj("Spawner", V(10, 0, 10));
		spawner.Add<Spawner>(s => { s.prefab = fish; s.maxAmount = 3; s.maxInterval = 2; s.maxRadius = 5; s.maxScale = 3; });
		GameObject player = Prefab("Player");
		Obj("Start").Add<PlayerSpawner>(p => p.prefab = player);
		Host.Frame(); Host.Frame();
		// After two frames there is one fish, and still one at 0.9 s. By 10.9 s the spawner has
		// reached maxAmount 3, each under the spawner, within radius 5 of x 10 and scaled 1 or 2.
		Assert.Equal(1, Count("Fish"));
		Assert.Equal(1, Count("Player"));
		Host.Run(0.9f);
		Assert.Equal(1, Count("Fish"));
		Host.Run(10);
		GameObject[] all = GameObject.FindGameObjectsWithTag("Fish");
		Assert.Equal(3, all.Length);
		foreach (GameObject f in all) {
			Assert.Same(spawner.transform, f.transform.parent);
			Assert.InRange(f.transform.position.x, 5, 15);
			Assert.Contains(f.transform.localScale.x, new[] { 1f, 2f });
		}
		// After one fish is destroyed, maxInterval 2 lets a replacement appear within 2.1 s.
		Object.Destroy(all[0]);
		Host.Run(2.1f);
		Assert.Equal(3, Count("Fish"));
	}
}
