/*
 * Registers four level builders with Host and, for each level, creates the objects, box colliders
 * and components the scripts need, with their fields wired to each other. Objects passed through
 * Prefab are taken out of the live level with their whole subtree, so they take no frames, physics
 * or name lookups and are kept only to be copied. Several builders make a prefab first and hand
 * that same reference to many objects, such as the bullet, explosion and lock-on shared by every
 * eye bot. Box sizes and heights are chosen so standing objects start resting just above a floor
 * box whose top is at y 0.
 */
using UnityEngine;

/// <summary>
/// The four levels, built in code as their Unity scenes would hold them: only the objects, names, tags,
/// components and field values that the scripts look up or use, no art. Prefabs are kept out of the level.
/// </summary>
public static class Levels
{
	static bool registered;

	public static void Register()
	{
		// Host.Level appends to a list, so without this guard a second call would list every level
		// again.
		if (registered) return;
		registered = true;
		// The order of these calls fixes the level indices used by LoadLevel(int): Menu 0, Spiders
		// 1, J3 2, PantherTank 3, so MSPFps loading level 0 returns to Menu.
		Host.Level("Menu", Menu);
		Host.Level("Spiders", Spiders);
		Host.Level("J3", J3Level);
		Host.Level("PantherTank", PantherTank);
	}

	/// <summary>
	/// With no parent the object sits at the root and its local position is its world position; a
	/// parent makes x, y, z offsets from that parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Sizes are full widths, not half widths; a trigger box is passed through by moving boxes and
	/// reports OnTriggerEnter, while a solid box blocks and reports OnCollisionEnter.
	/// </summary>
	static GameObject Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Call this only after all children are added: Host.Prefab removes the subtree as it stands at
	/// that moment, so a child added later would stay live.
	/// </summary>
	static GameObject Prefab(GameObject o)
	{
		Host.Prefab(o);
		return o;
	}

	static void Menu()
	{
		Make("UI", 0, 0, 0).AddComponent<UIController>();
		Make("AdMobUIManager", 0, 0, 0).AddComponent<AdMobUIManager>();
	}

	static void Spiders()
	{
		// The floor is 1 thick with its centre at y -0.5, so its top is at y 0 and the 1-high
		// player box centred at y 0.5 rests exactly on it.
		Box(Make("Floor", 0, -0.5f, 0), 200, 1, 200);
		GameObject player = Box(Make("Player", 0, 0.5f, 0, null, "Player"), 1, 1, 1);
		player.AddComponent<MSPFps>();
		Make("Swirl1", 14, 2, 0);
		Make("SpiderManager", 0, 0, 0).AddComponent<SwirlAndSpider>();
		// Both spiders receive these same two prefabs and one shared AudioClip, which differ only
		// in their AutoDestroy timers.
		GameObject fire = Prefab(Make("fireEffect", 0, 0, 0));
		fire.AddComponent<AutoDestroy>().m_timer = 1;
		GameObject explosion = Prefab(Make("spiderExplosion", 0, 0, 0));
		explosion.AddComponent<AutoDestroy>().m_timer = 2;
		AudioClip move = new AudioClip { name = "zombieMove" };
		foreach (Vector3 p in new[] { new Vector3(15, 0.5f, 0), new Vector3(0, 0.5f, 20) })
		{
			// The spider at x 15 is named spider1 and the one at x 0, z 20 is spider2; both carry
			// the Zombie tag.
			GameObject spider = Box(Make("spider" + (p.x > 0 ? 1 : 2), p.x, p.y, p.z, null, "Zombie"), 1, 1, 1);
			enemyController controller = spider.AddComponent<enemyController>();
			controller.fireEffect = fire;
			controller.explosion = explosion;
			controller.soundZombieMove = move;
			spider.AddComponent<CharacterController>();
			spider.AddComponent<AudioSource>();
			spider.AddComponent<Animation>();
		}
		GameObject socle = Make("targetSocle1", -15, 0, 0);
		socle.AddComponent<TargetSocle>();
		// As a child of the socle at (-15, 0, 0), the local offset (0, 1, 0) puts target1 at world
		// (-15, 1, 0).
		GameObject target = Make("target1", 0, 1, 0, socle);
		target.AddComponent<TargetMSP>();
		target.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		// This playerBullet is a live trigger box left standing in the level, not a prefab.
		Box(Make("playerBullet", -5, 0.5f, 5, null, "playerBullet"), 0.2f, 0.2f, 0.2f, true);
	}

	static void J3Level()
	{
		// Every icon, text and audio object below is a child of GUI, so the Cam script can reach
		// the whole interface through allGui.
		GameObject gui = Make("GUI", 0, 0, 0);
		GameObject camera = Make("Camera", 0, 4, -6);
		camera.AddComponent<Camera>();
		Cam cam = camera.AddComponent<Cam>();
		cam.allGui = gui;
		cam.bullet = Make("iconBullet", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.health = Make("iconHealth", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.missle = Make("iconMissle", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.iconControls = Make("iconControls", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.iconMainMenu = Make("iconMainMenu", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.iconRetry = Make("iconRetry", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.iconStart = Make("iconStart", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.iconVictory = Make("iconVictory", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.menuControls = Make("menuControls", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.menuGameOver = Make("menuGameOver", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.title = Make("title", 0, 0, 0, gui).AddComponent<GUITexture>();
		cam.textAmmo = Make("textAmmo", 0, 0, 0, gui).AddComponent<GUIText>();
		cam.textHealth = Make("textHealth", 0, 0, 0, gui).AddComponent<GUIText>();
		cam.textMissleAmmo = Make("textMissleAmmo", 0, 0, 0, gui).AddComponent<GUIText>();
		cam.lockOnGUI = Make("lockOnGUI", 0, 0, 0, gui);
		cam.lockOnGUI.AddComponent<MeshRenderer>();
		cam.cityAudio = Make("cityAudio", 0, 0, 0, gui);
		// cityAudio is the only source that starts out playing.
		cam.cityAudio.AddComponent<AudioSource>().isPlaying = true;
		cam.menuAudio = Make("menuAudio", 0, 0, 0, gui);
		cam.menuAudio.AddComponent<AudioSource>();
		Box(Make("ground", 0, -0.5f, 0, null, "ground"), 200, 1, 200);

		// The bullet is a trigger, so when it is moved it sweeps through solid boxes instead of
		// stopping on them.
		GameObject bullet = Prefab(Box(Make("bullet", 0, 0, 0), 0.2f, 0.2f, 0.2f, true));
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<AutoDestroy>().m_timer = 3;
		GameObject missle = Prefab(Make("missle", 0, 0, 0));
		missle.AddComponent<Missle>();
		GameObject explosion = Make("explosion", 0, 0, 0);
		explosion.AddComponent<AutoDestroy>().m_timer = 10;
		for (int i = 1; i <= 3; i++)
		{
			GameObject debris = Make("debris" + i, 0, 0, 0, explosion);
			debris.AddComponent<Rigidbody>();
			debris.AddComponent<DeathParts>();
		}
		// The three debris children are added first, so making the explosion a prefab here removes
		// them together with it.
		Prefab(explosion);
		GameObject lockOn = Prefab(Make("lockOn", 0, 0, 0));
		lockOn.AddComponent<LockOn>();
		lockOn.AddComponent<MeshRenderer>();

		// The box is 2 high with its centre at 1.01, so its bottom is 0.01 above the ground's top
		// at 0 and it drops onto it in the first physics step.
		GameObject j3 = Box(Make("J3", 0, 1.01f, 0), 1, 2, 1);
		J3 player = j3.AddComponent<J3>();
		player.bullet = bullet;
		player.missle = missle;
		player.explosion = explosion;
		j3.AddComponent<Rigidbody>();
		j3.AddComponent<AudioSource>();
		j3.AddComponent<Animation>();
		Make("cameraPos", 0, 3, -6, j3);
		Make("j3BulletSpawn", 0.3f, 0.5f, 0.8f, j3);
		Make("missleSpawnL", -0.8f, 1, 0, j3);
		Make("missleSpawnR", 0.8f, 1, 0, j3);
		Make("sndJump", 0, 0, 0, j3).AddComponent<AudioSource>();
		// Each eye bot aims at this point on J3 rather than at J3's own origin.
		GameObject lookPoint = Make("j3EnemyLookPoint", 0, 0.5f, 0, j3);
		lookPoint.AddComponent<AudioSource>();
		Make("AlienPulseRifle", 0.3f, 0.5f, 0.5f, j3).AddComponent<AudioSource>();
		foreach (string flame in new[] { "particleJetpackPrefab", "particleJetpack2", "particleJetpackSmoke2", "particleJetpackSmoke" })
			Make(flame, 0, 0, -0.6f, j3).AddComponent<MeshRenderer>();

		// Two bots within 15 units of J3, one far beyond 20.
		foreach (Vector3 p in new[] { new Vector3(3, 6, 8), new Vector3(-4, 6, 10), new Vector3(0, 8, 40) })
		{
			// The bots get a solid box but no Rigidbody, so physics never moves them and they hang
			// at their given heights.
			GameObject bot = Box(Make("eyeBot", p.x, p.y, p.z), 1, 1, 1);
			EyeBot eyeBot = bot.AddComponent<EyeBot>();
			eyeBot.bullet = bullet;
			eyeBot.explosion = explosion;
			eyeBot.lockOn = lockOn;
			eyeBot.theTarget = lookPoint.transform;
			bot.AddComponent<MeshRenderer>();
			bot.AddComponent<Animation>();
			GameObject mesh = Make("lookAtMesh", 0, 0, 0, bot);
			mesh.AddComponent<MeshRenderer>();
			mesh.AddComponent<AudioSource>();
			Make("gun", 0, 0, 0.3f, mesh).AddComponent<AudioSource>();
			Make("bulletSpawn", 0, 0, 0.8f, bot);
		}

		PowerUpMaker maker = Make("PowerUpMaker", 0, 0, 0).AddComponent<PowerUpMaker>();
		// The prefab order health, ammo, missile must match PowerUpMaker's kinds array, which
		// indexes powerUps by the same position.
		maker.powerUps = new[] { PowerUp("powerUpHealth", 0, -2.5f), PowerUp("powerUpAmmo", -2.5f, 0), PowerUp("powerUpMissle", 2.5f, 0) };
	}

	/// <summary>Puts a power-up in the level and returns its prefab.</summary>
	static GameObject PowerUp(string kind, float x, float z)
	{
		// Two objects share this name and tag: a live one at (x, 0.5, z) and a prefab at the
		// origin. Because Prefab removes the second, PowerUpMaker.Start's FindWithTag finds the
		// live one and records its place for later respawns.
		Box(Make(kind, x, 0.5f, z, null, kind), 1, 1, 1, true);
		return Prefab(Box(Make(kind, 0, 0, 0, null, kind), 1, 1, 1, true));
	}

	static GUITexture Bar(string name, float x, float y)
	{
		// The bar is 200 wide and 20 high with its corner at (x, y) in pixels.
		GUITexture bar = Make(name, 0, 0, 0).AddComponent<GUITexture>();
		bar.pixelInset = new Rect(x, y, 200, 20);
		return bar;
	}

	static void PantherTank()
	{
		// The terrain is 10 thick with its centre at y -5, so its top is again at y 0.
		Box(Make("Terrain", 0, -5, 0, null, "Terrain"), 100000, 10, 100000);
		GameObject explosion = Make("Explosion", 0, 0, 0);
		TimedObjectDestructor timed = explosion.AddComponent<TimedObjectDestructor>();
		timed.timeOut = 3;
		timed.detachChildren = true;
		// Smoke is a child of Explosion with a longer time-out of 6 against the parent's 3.
		Make("Smoke", 0, 1, 0, explosion).AddComponent<TimedObjectDestructor>().timeOut = 6;
		Prefab(explosion);
		GameObject wreck = Prefab(Make("TankWreck", 0, 0, 0));
		GameObject shell = Prefab(Box(Make("Shell", 0, 0, 0), 0.3f, 0.3f, 0.6f));
		shell.AddComponent<Rigidbody>();
		defaultProjectile projectile = shell.AddComponent<defaultProjectile>();
		// The same explosion prefab serves both when a shell hits anything and when it hits an
		// enemy.
		projectile.explosion = projectile.HitEnemyExplosion = explosion;
		GameObject round = Prefab(Box(Make("MachineGunBullet", 0, 0, 0), 0.1f, 0.1f, 0.3f));
		round.AddComponent<Rigidbody>();
		round.AddComponent<machineGunProjectile>();

		GameObject tank = Box(Make("PantherTank", 0, 1.01f, 0, null, "Player"), 3, 2, 5);
		tank.AddComponent<Rigidbody>();
		tank.AddComponent<AudioSource>();
		PantherControls controls = tank.AddComponent<PantherControls>();
		WheelCollider[] wheels = new WheelCollider[12];
		for (int i = 0; i < 12; i++)
			wheels[i] = Make((i % 2 == 0 ? "Left" : "Right") + (i / 2 == 1 ? "DRIVER1" : "Wheel" + i / 2), i % 2 == 0 ? -1.5f : 1.5f, -0.8f, 2 - i / 2 * 0.8f, tank).AddComponent<WheelCollider>();
		// Each even and odd array pair fills the matching left and right fields.
		controls.tLeftWheel0 = wheels[0]; controls.tRightWheel0 = wheels[1];
		controls.tLeftDRIVER1 = wheels[2]; controls.tRightDRIVER1 = wheels[3];
		controls.tLeftWheel2 = wheels[4]; controls.tRightWheel2 = wheels[5];
		controls.tLeftWheel3 = wheels[6]; controls.tRightWheel3 = wheels[7];
		controls.tLeftWheel4 = wheels[8]; controls.tRightWheel4 = wheels[9];
		controls.tLeftWheel5 = wheels[10]; controls.tRightWheel5 = wheels[11];
		controls.treadLeft = Make("TreadLeft", -1.5f, -0.5f, 0, tank).AddComponent<MeshRenderer>();
		controls.treadRight = Make("TreadRight", 1.5f, -0.5f, 0, tank).AddComponent<MeshRenderer>();
		controls.AccelerateIcon = Make("AccelerateIcon", 0, 0, 0);
		controls.AccelerateIcon.AddComponent<GUITexture>();
		controls.AccelerateIconOff = Make("AccelerateIconOff", 0, 0, 0);
		controls.AccelerateIconOff.AddComponent<GUITexture>();
		Make("WheelMeshL", -1.5f, -0.5f, 1, tank).AddComponent<wheelSync>();
		Make("WheelMeshR", 1.5f, -0.5f, 1, tank).AddComponent<wheelSync>();

		GameObject follow = Make("FollowCamera", 0, 5, -12);
		// The follow camera is not a child of the tank; gravity is turned off so it does not fall,
		// and SmoothLookAt keeps it turned toward the tank.
		follow.AddComponent<Rigidbody>().useGravity = false;
		follow.AddComponent<SmoothLookAt>().target = tank.transform;
		PlayerWeapons weapons = tank.AddComponent<PlayerWeapons>();
		weapons.FollowCam = follow.AddComponent<Camera>();
		weapons.BumperCam = Make("BumperCam", 0, 1, 2.6f, tank).AddComponent<Camera>();
		// Only FollowCam starts enabled; the bumper and cannon cameras ride on the tank, disabled.
		weapons.BumperCam.enabled = false;
		weapons.CannonCam = Make("CannonCam", 0, 2, 3, tank).AddComponent<Camera>();
		weapons.CannonCam.enabled = false;
		PlayerHealth health = tank.AddComponent<PlayerHealth>();
		health.healthGUI = Bar("HealthBar", 10, 10);
		health.tankWreck = wreck;
		MainCannon cannon = Make("Cannon", 0, 1.5f, 3.5f, tank).AddComponent<MainCannon>();
		cannon.guiItem = Bar("ReloadBar", 10, 40);
		cannon.body = tank.rigidbody;
		cannon.projectile = shell.rigidbody;
		// MachineGun spawns this round at most once every fireRate seconds, timed by
		// realtimeSinceStartup.
		Make("MachineGun", 1, 1.5f, 3.5f, tank).AddComponent<MachineGun>().projectile = round.rigidbody;

		// The enemy stands 40 units in front of the tank's start and reuses PlayerHealth with
		// 10000 hit points; its health bar sits at x 800, apart from the player's at x 10.
		GameObject enemy = Box(Make("EnemyTarget", 0, 1.5f, 40, null, "Enemy"), 4, 3, 4);
		PlayerHealth enemyHealth = enemy.AddComponent<PlayerHealth>();
		enemyHealth.hitPoints = enemyHealth.maximumHitPoints = 10000;
		enemyHealth.detonationDelay = 1;
		enemyHealth.healthGUI = Bar("EnemyHealthBar", 800, 10);
		enemyHealth.tankWreck = wreck;
		// A trigger box, so objects pass into it and it reports OnTriggerEnter rather than
		// blocking.
		Box(Make("Respawn", 50, 3, 0), 4, 4, 4, true).AddComponent<respawn>();
		Make("IntroCamera", 0, 0, 0).AddComponent<CameraController>();
		Make("Compass", 200, 100, 0).AddComponent<RotatableGuiItem>();
		Make("Flag", 10, 0, 10).AddComponent<simpleRotate>();
		Make("License", 0, 0, 0).AddComponent<License_TankStarterKit>();
	}
}
