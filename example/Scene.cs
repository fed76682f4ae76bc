/*
 * Builds the game's scene in code as the host's scene 1. Engine.Load runs Build while its loading
 * flag is set, so nothing made here gets Awake until Build returns; Load then wakes the active
 * root objects and their children. The templates (flash, explosion, score popup, health bar,
 * bullets, enemies, helicopter, bonuses, roads) go through Prefab, which keeps them out of the
 * running scene so only their clones run. Build makes those templates first, then the plane,
 * camera and UI, and hands the templates to Player, TerrGenerator and the enemies. Each helper
 * below makes or marks one object and returns it, so the calls can nest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene 1, the game, as the Unity scene and its prefabs hold it: the plane, the camera, the UI,
/// the menu, and the prefabs of the road, the enemies, the bullets, the bonuses and the popups.
/// </summary>
public static class Scene
{
	public static void Build()
	{
		// Flash and Explosion carry no components; they only need to exist as templates before the
		// behaviours below are given references to them.
		GameObject flash = Prefab(new GameObject("Flash"));
		GameObject explosion = Prefab(new GameObject("Explosion"));
		GameObject score = Prefab(new GameObject("Score"));
		score.AddComponent<UILabel>();
		ScoreFly scoreFly = score.AddComponent<ScoreFly>();
		scoreFly.Speed = 40;
		scoreFly.Lifetime = 1;
		// This health bar template's UIAnchor becomes terrain.HpPrefab further down, and its child
		// slider starts with alpha 0.
		GameObject hpBar = Prefab(new GameObject("HpBar"));
		UIAnchor hpAnchor = hpBar.AddComponent<UIAnchor>();
		Make("Slider", hpBar.transform).AddComponent<UISlider>().alpha = 0;
		// The plane's bombs fall as they fly; the enemies' bullets fly straight.
		GameObject playerBullet = Bullet("PlayerBullet", "playerbullet", 0.25f);
		// Bullet() added the Rigidbody with gravity off, so this line must come after it to turn
		// gravity back on for the plane's shot alone.
		playerBullet.rigidbody.useGravity = true;
		playerBullet.GetComponent<Bullet>().shotFlash = true;
		playerBullet.GetComponent<Bullet>().flash = flash;
		// This one template serves all three enemy kinds and the helicopter, with a collider twice
		// the radius of the plane's shot.
		GameObject enemyBullet = Bullet("EnemyBullet", "bullet", 0.5f);

		// The plane, turned as its steering keeps it.
		GameObject plane = Make("Plane", null, 0, 4, 0);
		plane.transform.rotation = Quaternion.Euler(0, 90, 0);
		plane.AddComponent<touch>();
		Player player = plane.AddComponent<Player>();
		TerrGenerator terrain = plane.AddComponent<TerrGenerator>();
		// The mesh child carries the plane's trigger collider (radius 1.5) and its Damage, and
		// TerrGenerator later gets it as com.
		GameObject mesh = Make("Mesh", plane.transform, 0, 4, 0);
		mesh.AddComponent<Damage>().flash = flash;
		Collider(mesh, 1.5f, true);
		player.mesh = mesh;
		player.point = new Transform[3];
		player.bombs = new GameObject[3];
		// The arrays above hold 3, matching the loop. For example, i = 1 puts Point1 at (-1.5, 1,
		// -1), turned to face -z, and Bomb1 at (-1.5, 1.5, 0).
		float[] pointX = { 0, -1.5f, 1.5f };
		for (int i = 0; i < 3; i++)
		{
			player.point[i] = Make("Point" + i, plane.transform, pointX[i], 1, -1).transform;
			player.point[i].rotation = Quaternion.Euler(0, 180, 0);
			player.bombs[i] = Make("Bomb" + i, plane.transform, player.point[i].position.x, 1.5f, 0);
			player.bombs[i].AddComponent<MeshRenderer>().enabled = false;
		}
		player.MyForwardTarget = Make("ForwardTarget", plane.transform, 0, 1, -3).transform;
		player.MyForwardTarget.rotation = Quaternion.Euler(0, 180, 0);
		// These are switched off before Load's wake pass, so they start hidden until something
		// activates them.
		player.Sheld = Inactive(Make("Sheld", plane.transform, 0, 4, 0));
		player.smoke = Inactive(Make("Smoke", plane.transform, 0, 4, 0));
		player.badaboom = Inactive(Make("Explosion", plane.transform, 0, 4, 0));
		player.PlayerHp = 100;
		player.range = 20;
		player.speed = 20;
		player.delayShoot = 0.8f;
		player.BallForce = 60;
		player.BulletPrefab = new[] { playerBullet };
		player.shotFlash = true;
		player.flash = flash;
		player.myScore = score;

		// The main camera.
		GameObject camera = Make("Main Camera", null, 0, 10, 15, "MainCamera");
		// A 180-degree turn about y makes the camera face -z, the way the road segments run, and
		// the 15 degrees about x tilt it down toward the plane.
		camera.transform.rotation = Quaternion.Euler(15, 180, 0);
		camera.AddComponent<Camera>();
		// The camera starts at (0, 10, 15), which is the plane's (0, 4, 0) plus MySmoothFollow's
		// default offset (0, 6, 15), so there is nothing to catch up on the first frame.
		camera.AddComponent<MySmoothFollow>().target = plane.transform;
		CameraRotator rotator = camera.AddComponent<CameraRotator>();
		rotator.Speed = 40;
		player.mymaincamera = camera;

		// The UI, in screen pixels.
		GameObject ui = Make("UI Root");
		BannerSetup banner = ui.AddComponent<BannerSetup>();
		banner.uiRoot = ui.AddComponent<UIRoot>();
		banner.menuWidget = Inactive(Make("Menu", ui.transform)).AddComponent<UIWidget>();
		banner.userWidget = Make("User", ui.transform).AddComponent<UIWidget>();
		banner.bannerWidget = Make("Banner", ui.transform).AddComponent<UIWidget>();
		// Positions are in pixels of the 1280 by 720 screen. The labels sit 100 pixels from either
		// side and 40 from the top, and the health bar sits at x 640, half the width.
		player.labellvl = Make("LabelLevel", ui.transform, 100, 680).AddComponent<UILabel>();
		player.labelscore = Make("LabelScore", ui.transform, 1180, 680).AddComponent<UILabel>();
		GameObject playerHp = Make("PlayerHpBar", ui.transform, 640, 680);
		player.PlayerHpBar = playerHp.AddComponent<UISlider>();
		playerHp.AddComponent<UISliderColors>().sprite = playerHp.AddComponent<UISprite>();
		player.LabelWin = Inactive(Make("LabelWin", ui.transform, 640, 400));
		player.LabelWin.AddComponent<UILabel>().text = "Level complete";
		player.PlayNextLvl = Inactive(Make("NextLevel", ui.transform, 640, 300)).AddComponent<UIButton>();
		// The name must match a public method of Player that takes no arguments: EventDelegate
		// finds it with GetMethod and invokes it when the button's OnClick runs.
		player.PlayNextLvl.onClick.Add(new EventDelegate(player, "OnButtonPlayNextLvl"));

		Make("GameMenu").AddComponent<NGameMenu>();
		Make("iAD").AddComponent<iAD>();
		Make("Preview").AddComponent<PreviewLRTap>().Imgs = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };

		// The road: two first locations, the segments built ahead, what stands on them.
		terrain.firstloca = new[] { Make("Location1"), Make("Location2") };
		terrain.curTerr = terrain.firstloca[0];
		// Six segments repeat one pattern of three. The first spawns enemies, the second spawns
		// enemies and has a driving loop, and the third has neither.
		terrain.TerrPrefab = new[] { Road(0, true, false), Road(1, true, true), Road(2, false, false), Road(3, true, false), Road(4, true, true), Road(5, false, false) };
		terrain.EnemyPrefab = new GameObject[3];
		string[] names = { "Car", "BTR", "Tank" };
		// kind is the index into both names and EnemyPrefab, and exactly one of car, btr and tank
		// is set for each kind.
		for (int kind = 0; kind < 3; kind++)
		{
			GameObject enemy = Prefab(Make(names[kind], null, 0, 1, 0));
			EnemyShoot shoot = enemy.AddComponent<EnemyShoot>();
			enemy.AddComponent<CarAI>();
			enemy.AddComponent<Rigidbody>().useGravity = false;
			// Unlike the bullets, bonuses and meshes, the enemies get a solid collider, not a
			// trigger.
			Collider(enemy, 2, false);
			shoot.car = kind == 0;
			shoot.btr = kind == 1;
			shoot.tank = kind == 2;
			shoot.cannon = Make("cannon", enemy.transform, 0, 2, 0).transform;
			// point and Dulo are children of the cannon, so they move and turn with it.
			shoot.point = Make("point", shoot.cannon, 0, 2, 2).transform;
			shoot.Dulo = Make("Dulo", shoot.cannon, 0, 2, 1).transform;
			shoot.myForward = Make("myForward", enemy.transform, 0, 3, 0).transform;
			shoot.myForward.gameObject.AddComponent<MyForward>();
			shoot.BulletPrefab = enemyBullet;
			shoot.BallForce = 2;
			shoot.range = 60;
			shoot.flash = flash;
			shoot.myScore = score;
			shoot.explosion = explosion;
			terrain.EnemyPrefab[kind] = enemy;
		}
		GameObject heli = Prefab(new GameObject("Helicopter"));
		FlyEmptyShoot fly = heli.AddComponent<FlyEmptyShoot>();
		// It flies at the plane's height, low enough for the plane's bombs to reach it.
		fly.mesh = Make("mesh", heli.transform, 0, -3, 0);
		Damage heliDamage = fly.mesh.AddComponent<Damage>();
		heliDamage.IamEmpty = true;
		heliDamage.flash = flash;
		Collider(fly.mesh, 2, true);
		// Built turned by -90 about y: its own +x then points back along the road, at the plane.
		fly.point = Make("point", heli.transform, 3, -1, 0).transform;
		fly.BulletPrefab = enemyBullet;
		fly.BallForce = 2;
		// The helicopter's range of 10 is well short of the 60 given to the ground enemies.
		fly.range = 10;
		fly.speed = 5;
		fly.speed2 = 20;
		fly.myScore = score;
		fly.flash = flash;
		fly.badaboom = explosion;
		terrain.FlyEnemyPrefab = new[] { heli };
		terrain.BonusPrefab = new[] { Bonus("X3", "x3"), Bonus("Heal", "heal"), Bonus("Sheld", "sheld") };
		terrain.HpPrefab = hpAnchor;
		terrain.com = mesh.transform;
		terrain.target = plane.transform;
		terrain.Player = plane.transform;
		terrain.time = 5;
		terrain.mintime = 5;
		terrain.maxtime = 10;
		terrain.flytime = 15;
		terrain.flymintime = 20;
	}

	/// <summary>
	/// x, y and z are world coordinates, as transform.position is. The tag defaults to Untagged,
	/// and the bullets, bonuses and Stop zone depend on the tags they are given.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		Engine.Prefab(go);
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static void Collider(GameObject go, float radius, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	static GameObject Bullet(string name, string tag, float radius)
	{
		GameObject bullet = Prefab(Make(name, null, 0, 0, 0, tag));
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<Rigidbody>().useGravity = false;
		Collider(bullet, radius, true);
		return bullet;
	}

	static GameObject Bonus(string name, string tag)
	{
		GameObject bonus = Prefab(Make(name, null, 0, 0, 0, tag));
		bonus.AddComponent<BonusDestroy>();
		Collider(bonus, 1.5f, true);
		return bonus;
	}

	/// <summary>A segment 200 long toward -z; one that can drive loops round a Stop zone.</summary>
	static GameObject Road(int n, bool resp, bool drive)
	{
		// Resp is at z -100, the middle of the 200-long segment.
		GameObject road = Prefab(Make("Road" + n));
		InitLoca loca = road.AddComponent<InitLoca>();
		loca.canResp = resp;
		loca.canDrive = drive;
		loca.Resp = Make("Resp", road.transform, 0, 1, -100).transform;
		float[,] route = { { 10, -40 }, { 10, -160 }, { -10, -160 }, { -10, -40 } };
		List<Transform> navPoints = new List<Transform>();
		// The route is a rectangle 20 wide, running from z -40 to -160. Because the loop also
		// tests drive, a non-driving road gets an empty NavPoints array, not null.
		for (int i = 0; drive && i < 4; i++) navPoints.Add(Make("NavPoint" + i, road.transform, route[i, 0], 1, route[i, 1]).transform);
		loca.NavPoints = navPoints.ToArray();
		// The Stop zone, radius 6, is centred at (10, -100) on the route's first leg, which runs
		// along x 10.
		if (drive) Collider(Make("Stop", road.transform, 10, 1, -100, "Stop"), 6, true);
		return road;
	}
}
