/*
 * Plays the demo's menu, weapon switching and firing through Host frames and checks the results on
 * the scene objects. xUnit builds a new instance for each test, so the constructor's Fresh call
 * runs before every test. Gun and Target give the firing tests a main camera, a gun under a
 * player, and a target that only shots can move.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Lv;

public class DemoTests {
	/// <summary>
	/// Set by Gun so that tests can compare parents and transforms with it.
	/// </summary>
	GameObject gun;
	public DemoTests() { Fresh(); }

	Weapon Gun(Action<Weapon> set) {
		Obj("Camera", V(0, 0, -5), "MainCamera").Add<Camera>();
		gun = Obj("Gun", default, null, Obj("Player"));
		// Recoil is off unless a test's set turns it back on, as the rifle case does.
		return gun.Add<Weapon>(w => { w.Head = gun; w.recoil = false; set(w); });
	}

	static GameObject Target(float z, float radius = 1) {
		GameObject target = Obj("Target", V(0, 0, z), "Enemy");
		target.Add<SphereCollider>(c => c.radius = radius);
		// A target with 1000 HP leaves room to count damage. Because it has no gravity, any
		// velocity it gains comes from shots.
		target.Add<Health>(h => h.HP = 1000);
		target.Add<Rigidbody>(r => r.useGravity = false);
		return target;
	}

	[Fact]
	public void DemoMenuFadesInFocusesUnderThePointerAndOpensTheDemoOrTheWeaponsPage() {
		Host.SetScreen(1280, 720);
		Func<float, GUITexture> button = x => Obj("Button", V(x, 0.5f, 0)).Add<GUITexture>();
		MenuGui menu = Obj("Menu").Add<MenuGui>(m => {
			m.ProWeapons = button(0.5f); m.demoUnfocus = button(0.3f); m.demoFocus = button(0.3f);
			m.downloadUnfocus = button(0.7f); m.downloadFocus = button(0.7f);
		});
		Host.Frame();
		Assert.Equal(166, menu.demoUnfocus.pixelInset.width);
		Assert.True(menu.demoUnfocus.color.a < 0.1f);
		Host.Run(5);
		Assert.Equal(0.5f, menu.downloadUnfocus.color.a);
		Assert.True(menu.demoUnfocus.enabled && !menu.demoFocus.enabled);
		// On the 1280x720 screen, (384, 360) is 0.3 and 0.5 of its size, which is the demo
		// button's position.
		Host.Mouse(V(384, 360, 0));
		Host.Frame();
		Assert.True(menu.demoFocus.enabled && !menu.demoUnfocus.enabled);
		TextWriter console = Console.Out, output = new StringWriter();
		Console.SetOut(output);
		// A press at x 946 is 50 px right of the download button's centre at 0.7 × 1280 = 896. The
		// URL shows only in console output, so Console.Out is swapped for the frame and then
		// restored.
		Host.Mouse(V(946, 400, 0), 0, true);
		Host.Frame();
		Console.SetOut(console);
		Assert.Contains("OpenURL: https://publisher.example/weapons", output.ToString());
		Host.Mouse(V(384, 360, 0), 0, true);
		Host.Frame();
		Assert.Equal("Demo", Application.loadedLevelName);
	}

	[Fact]
	public void ScrollWheelSwitchesTheWeaponAndTheGuiDescribesIt() {
		Camera cam = Obj("Camera", default, "MainCamera").Add<Camera>();
		GameObject[] weapons = Objs(3, true);
		Obj("Player", default, "Player").Add<WeaponController>(w => w.weapons = weapons);
		DemoGui gui = Obj("Gui").Add<DemoGui>(g => { g.weapon = Obj("Name").Add<GUIText>(); g.description = Obj("Text").Add<GUIText>(); g.animText = Obj("Note").Add<GUIText>(); });
		Host.Frame();
		Assert.Equal(Strings.animNote, gui.animText.text);
		Assert.Equal(24, gui.weapon.fontSize);
		cam.fieldOfView = 40;
		// Scrolling down moves from weapon 0 to weapon 1 and resets the zoomed field of view to
		// 60. Two upward scrolls then go 1 to 0 and wrap to 2.
		Host.Scroll(-1);
		Host.Frame();
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(weapons, w => w.activeSelf));
		Assert.Equal(60, cam.fieldOfView);
		Assert.Equal("Part1", gui.weapon.text);
		Assert.Equal(Strings.weaponDesc[1], gui.description.text);
		Host.Scroll(1); Host.Frame();
		Host.Scroll(1); Host.Frame();
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(weapons, w => w.activeSelf));
		// Releasing Escape loads the Menu level.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RaycastShotHurtsPushesAndHandsItsHitToTheBulletAtTheFireRate() {
		GameObject bullet = Prefab("Bullet");
		bullet.Add<GenericBullet>();
		Weapon weapon = Gun(w => { w.BulletPrefab = bullet; w.Damage = 30; w.ShootingSounds = new[] { Clip("bang") }; });
		GameObject target = Target(10);
		Host.Frame();
		weapon.Fire();
		Assert.True(Played("bang"));
		// The second call in the same frame does no damage, so one hit gives 1000 − 30 = 970.
		// After 0.1 s a third call hits again, bringing HP to 940.
		weapon.Fire();
		Assert.Equal(970, target.GetComponent<Health>().HP);
		Assert.Equal(0.2f, target.rigidbody.velocity.z, 3);
		GameObject shot = GameObject.FindGameObjectWithTag("Bullet");
		// The spawned bullet carries the hit target and is parented to the gun.
		Assert.Same(target.transform, shot.GetComponent<GenericBullet>().target.transform);
		Assert.Same(gun.transform, shot.transform.parent);
		Host.Run(0.1f);
		weapon.Fire();
		Assert.Equal(940, target.GetComponent<Health>().HP);
	}

	[Fact]
	public void ShotgunProjectileAndAutomaticFireFollowTheirRules() {
		GameObject bullet = Prefab("Bullet");
		bullet.Add<GenericBullet>();
		Weapon shotgun = Gun(w => { w.weaponType = Weapon.WeaponType.Shotgun; w.BulletPrefab = bullet; w.Damage = 1; });
		GameObject target = Target(5, 3);
		Host.Frame();
		shotgun.Fire();
		// With Damage 1, ten pellets fire at a target of radius 3 that is 5 ahead. All ten hit,
		// giving 1000 − 10 = 990.
		Assert.Equal(10, Count("Bullet"));
		Assert.Equal(990, target.GetComponent<Health>().HP);
		Assert.Equal(shotgun.errorLimit, shotgun.disperse);

		Fresh();
		GameObject missile = Prefab("Missile");
		missile.Add<Rigidbody>(r => { r.mass = 2; r.useGravity = false; });
		missile.Add<AudioSource>();
		Explosive explosive = missile.Add<Explosive>();
		missile.Add<MissileGuidance>();
		Weapon launcher = Gun(w => {
			w.ammoType = Weapon.AmmoType.Projectile; w.BulletPrefab = missile; w.launchForce = 50; w.Damage = 70; w.Force = 9;
			w.lockTarget = true; w.enemyTags = new[] { "Enemy" }; w.lockDistance = 300;
		});
		Host.Frame();
		launcher.Fire();
		GameObject shell = GameObject.FindGameObjectWithTag("Missile");
		// 25 equals launchForce 50 over mass 2, which is the stub's Impulse rule.
		Assert.Equal(V(0, 0, 25), shell.rigidbody.velocity);
		Assert.Equal(70, shell.GetComponent<Explosive>().damage);
		Assert.Equal(9, shell.GetComponent<Explosive>().force);
		// The prefab's own Explosive stays at 0, because damage and force go only to the spawned
		// copy.
		Assert.Equal(0, explosive.damage);
		MissileGuidance guidance = shell.GetComponent<MissileGuidance>();
		Assert.True(guidance.lockTarget && guidance.lockDistance == 300 && guidance.owner == gun.transform && guidance.enemyTags[0] == "Enemy");

		Fresh();
		Weapon rifle = Gun(w => { w.weaponType = Weapon.WeaponType.Rifle; w.recoil = true; w.MovableModel = Obj("Slider", default, null, Obj("Body")); });
		Host.Frame();
		rifle.Fire();
		// After one rifle shot, dispersion has grown only partway. A second shot 0.1 s later takes
		// it to errorLimit.
		Assert.Equal(25 * Host.FrameTime, rifle.disperse, 4);
		Host.Frame();
		// Recoil tilts the gun upward and slides the movable part back; after 1 s both have
		// settled.
		Assert.True(gun.transform.forward.y > 0);
		Assert.True(rifle.MovableModel.transform.position.z < -0.1f);
		Host.Run(0.1f);
		rifle.Fire();
		Assert.Equal(rifle.errorLimit, rifle.disperse);
		Host.Run(1);
		Assert.True(gun.transform.forward.y < 0.01f);
		Assert.True(rifle.MovableModel.transform.position.z > -0.01f);
	}

	[Fact]
	public void RightButtonZoomsAndLockTargetMarksAnEnemyInRange() {
		Texture2D mark = new Texture2D(64, 64);
		Weapon weapon = Gun(w => { w.zoomable = true; w.lockTarget = true; w.enemyTags = new[] { "Enemy" }; w.lockDistance = 10; w.lockedTexture = mark; });
		Target(20);
		Host.Mouse(default, 1, true);
		Host.Frame();
		// Holding the right button zooms to 40, and releasing it restores 60. With lockDistance
		// 10, the target 20 away gets no marker; at 400 it gets one, and zooming hides it again.
		Assert.Equal(40, Camera.main.fieldOfView);
		Host.Mouse(default, 1, false, true);
		Host.Frame();
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.DoesNotContain(Host.Drawn, i => i.image == mark);
		weapon.lockDistance = 400;
		Host.Frame();
		GUI.Item marker = Host.Drawn.Find(i => i.image == mark);
		// The marker's horizontal centre must fall within 508 to 516 px.
		Assert.InRange(marker.position.x + marker.position.width / 2, 508, 516);
		Host.Mouse(default, 1, true);
		Host.Frame();
		Assert.DoesNotContain(Host.Drawn, i => i.image == mark);
	}
}
