/*
 * Drives the tank level with input commands and checks several systems: wheel torque and steering,
 * tread scrolling, engine pitch, cannon reloading, machine gun fire, camera switching, damage and
 * wrecks, explosions, respawn, camera movement and GUI items. Start loads the level and runs five
 * frames so its scripts have begun. Tests often set wheel rpm or rigidbody velocity directly, or
 * read private fields through Play.Get. This puts the scripts in a known state before a single
 * frame shows the result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TankTests
{
	static GameObject tank => Play.Obj("PantherTank");
	static PantherControls controls => tank.GetComponent<PantherControls>();
	static WheelCollider Wheel(string name) => Play.Obj(name).GetComponent<WheelCollider>();
	static float Width(string bar) => Play.Obj(bar).GetComponent<GUITexture>().pixelInset.width;

	static void Start()
	{
		Play.Level("PantherTank");
		Play.Run("5");
	}

	[Fact]
	public void ThrottleBrakeSteerAndBoostSetTheWheels()
	{
		Start();
		Play.Run("1 w");
		// Throttle from w gives 35 torque on the listed wheels, while LeftWheel0 gets none.
		Assert.All(new[] { "LeftDRIVER1", "RightWheel2", "LeftWheel3", "RightWheel4", "LeftWheel5" }, w => Assert.Equal(35, Wheel(w).motorTorque));
		Assert.Equal(0, Wheel("LeftWheel0").motorTorque);
		Play.Run("1 Vertical=-0.5");
		// Torque scales with the axis, so -0.5 times 35 gives -17.5.
		Assert.Equal(-17.5f, Wheel("RightDRIVER1").motorTorque);
		Play.Run("1");
		Assert.Equal(0, Wheel("RightDRIVER1").motorTorque);
		tank.rigidbody.velocity = new Vector3(0, 0, 10);
		Play.Run("1");
		// Moving forward at 10 with no input, the wheels get -105, three times 35, against the
		// motion, and drag equals speed divided by 250.
		Assert.Equal(-105, Wheel("LeftWheel2").motorTorque);
		Assert.Equal(tank.rigidbody.velocity.magnitude / 250, tank.rigidbody.drag, 3);
		tank.rigidbody.velocity = new Vector3(0, 0, -10);
		Play.Run("1");
		// Moving backward flips that braking torque to +105.
		Assert.Equal(105, Wheel("LeftWheel2").motorTorque);
		Play.Run("1 Horizontal=1");
		// Full right steering gives 45 degrees on the driver wheel and -25 on RightWheel4, which
		// turns the other way.
		Assert.Equal(45, Wheel("LeftDRIVER1").steerAngle);
		Assert.Equal(-25, Wheel("RightWheel4").steerAngle);
		Play.Run("5 left_shift");
		// Holding left_shift doubles torque to 70 and shows the boost icon; one frame without it
		// swaps the icons back.
		Assert.Equal(70, Wheel("LeftWheel5").motorTorque);
		Assert.True(controls.AccelerateIcon.activeSelf && !controls.AccelerateIconOff.activeSelf);
		Play.Run("1");
		Assert.True(!controls.AccelerateIcon.activeSelf && controls.AccelerateIconOff.activeSelf);
	}

	[Fact]
	public void SpinScrollsTheTreadsAndPitchFollowsTheDriverRpm()
	{
		Start();
		Play.Run("50 q");
		// Fifty frames of q turn the tank to yaw 335 and scroll the two treads by equal and
		// opposite offsets.
		Assert.Equal(335, tank.transform.eulerAngles.y, 1);
		Assert.True(controls.treadLeft.material.mainTextureOffset.y > 0);
		Assert.Equal(-controls.treadLeft.material.mainTextureOffset.y, controls.treadRight.material.mainTextureOffset.y);
		Wheel("LeftDRIVER1").rpm = Wheel("RightDRIVER1").rpm = 23;
		Play.Run("1");
		// Pitch is 1 plus driver rpm times 65/3000; 23 rpm gives about 1.498.
		Assert.Equal(1 + 23 * 65 / 3000f, tank.audio.pitch, 3);
		Wheel("LeftDRIVER1").rpm = Wheel("RightDRIVER1").rpm = -100;
		Play.Run("1");
		// At -100 rpm the pitch reads 2, so a reversing driver still raises the pitch, and the
		// result is capped.
		Assert.Equal(2, tank.audio.pitch);
		float offset = controls.treadLeft.material.mainTextureOffset.y;
		tank.rigidbody.velocity = new Vector3(0, 0, 10);
		Play.Run("1");
		// At speed 10 the left tread offset drops by 10 times 0.005, which is 0.05, in one frame.
		Assert.Equal(offset - tank.rigidbody.velocity.magnitude * 0.005f, controls.treadLeft.material.mainTextureOffset.y, 2);
	}

	[Fact]
	public void TheCannonFiresOncePerReloadAndTheBarRefills()
	{
		Start();
		Play.Run("80");
		// After 80 frames the reload bar is full at 200 pixels; a shot empties it.
		Assert.Equal(200, Width("ReloadBar"));
		Play.Run("1 mouse0");
		Assert.Equal(1, Play.Count("Shell(Clone)"));
		Assert.Equal(0, Width("ReloadBar"));
		Play.Run("1 mouse0");
		// The second click during reload fires nothing new, but the tank is left moving backward
		// along z.
		Assert.True(tank.rigidbody.velocity.z < 0);
		float LastShot() => (float)Play.Get(Play.Obj("Cannon").GetComponent<MainCannon>(), "lastTime");
		float shot = LastShot();
		Play.Run("36 mouse0");
		// Partway through reload the bar is near 100 pixels, and held clicks do not fire until
		// about 1.5 seconds after the last shot.
		Assert.InRange(Width("ReloadBar"), 95, 100);
		Play.Run("36 mouse0");
		Assert.Equal(shot, LastShot());
		Play.Run("3 mouse0");
		Assert.InRange(LastShot(), shot + 1.5f, shot + 1.53f);
	}

	[Fact]
	public void TheMachineGunFiresWhileFire2IsHeld()
	{
		Start();
		HashSet<GameObject> rounds = new HashSet<GameObject>();
		for (int i = 0; i < 25; i++)
		{
			Play.Run("1 mouse1");
			rounds.UnionWith(Host.Live.Where(o => o.name == "MachineGunBullet(Clone)"));
		}
		// Holding mouse1 for 25 frames yields 5 distinct bullets, and twenty idle frames later
		// none remain.
		Assert.Equal(5, rounds.Count);
		Play.Run("20");
		Assert.Equal(0, Play.Count("MachineGunBullet(Clone)"));
	}

	[Fact]
	public void KeysOneTwoThreeLeaveOneCamera()
	{
		Start();
		PlayerWeapons weapons = tank.GetComponent<PlayerWeapons>();
		Play.Run("1 2");
		// Each number key enables only its own camera: 2 the bumper view, 3 the cannon view, 1 the
		// follow view.
		Assert.True(!weapons.FollowCam.enabled && weapons.BumperCam.enabled && !weapons.CannonCam.enabled);
		Play.Run("1 3");
		Assert.True(!weapons.FollowCam.enabled && !weapons.BumperCam.enabled && weapons.CannonCam.enabled);
		Play.Run("1 1");
		Assert.True(weapons.FollowCam.enabled && !weapons.BumperCam.enabled && !weapons.CannonCam.enabled);
	}

	[Fact]
	public void ShellsAndBulletsDamageEnemiesAndEndOnTheGround()
	{
		Start();
		PlayerHealth enemy = Play.Obj("EnemyTarget").GetComponent<PlayerHealth>();
		Play.Run("80");
		Play.Run("1 mouse0");
		Play.Run("1");
		// A shell travels at 12 along z, and a machine gun bullet at 100.
		Assert.Equal(12, Play.Obj("Shell(Clone)").rigidbody.velocity.z, 2);
		Play.Run("30");
		Assert.Equal(0, Play.Count("Shell(Clone)"));
		// The shell hit lowers hitPoints to 7000 and explodes 2 units short of z 38; bullets then
		// lower them by another 3000.
		Assert.Equal(7000, enemy.hitPoints);
		Assert.Equal(38 - 2, Play.Obj("Explosion(Clone)").transform.position.z, 1);
		Play.Run("1 mouse1");
		Play.Run("1");
		Assert.Equal(100, Play.Obj("MachineGunBullet(Clone)").rigidbody.velocity.z, 1);
		Play.Run("10");
		Assert.Equal(4000, enemy.hitPoints);
		Play.Run("1 mouse1");
		// A bullet placed at ground height at x 20 is removed; a shell placed there explodes at
		// (20,2,0.24).
		Play.Run("put MachineGunBullet(Clone) 20 0.05 0");
		Play.Run("3");
		Assert.Equal(0, Play.Count("MachineGunBullet(Clone)"));
		Play.Run("40");
		Play.Run("1 mouse0");
		Play.Run("put Shell(Clone) 20 0.15 0");
		Play.Run("10");
		Assert.Equal(0, Play.Count("Shell(Clone)"));
		Assert.Contains(Host.Live, o => o.name == "Explosion(Clone)" && Vector3.Distance(o.transform.position, new Vector3(20, 2, 0.24f)) < 0.1f);
	}

	[Fact]
	public void DamageShortensTheBarAndAWreckReplacesTheDeadTank()
	{
		Start();
		Play.Run("send PantherTank ApplyDamage 50");
		Play.Run("1");
		Rect bar = Play.Obj("HealthBar").GetComponent<GUITexture>().pixelInset;
		// 50 damage leaves a 100 pixel bar ending at x 210; 60 more destroys the tank and a wreck
		// appears.
		Assert.Equal(210, bar.xMax);
		Assert.Equal(100, bar.width);
		Play.Run("send PantherTank ApplyDamage 60");
		Play.Run("1");
		Assert.Null(Play.Obj("PantherTank"));
		Assert.NotNull(Play.Obj("TankWreck(Clone)"));
		Play.Run("send EnemyTarget ApplyDamage 20000");
		Play.Run("send EnemyTarget ApplyDamage 5");
		// After 20000 damage, a further 5 leaves hitPoints at -10000, so a dead target takes no
		// more damage; it is removed within 51 frames.
		Assert.Equal(-10000, Play.Obj("EnemyTarget").GetComponent<PlayerHealth>().hitPoints);
		Play.Run("51");
		Assert.Null(Play.Obj("EnemyTarget"));
	}

	[Fact]
	public void TimedExplosionsEndAndLeaveTheirDetachedChildren()
	{
		Start();
		Play.Run("80");
		Play.Run("1 mouse0");
		Play.Run("30");
		GameObject explosion = Play.Obj("Explosion(Clone)"), smoke = Play.Obj("Smoke");
		Play.Run("140");
		// The explosion is gone after 140 frames while its smoke child lives on unparented, until
		// it ends as well.
		Assert.True(explosion == null && smoke != null && smoke.transform.parent == null);
		Play.Run("150");
		Assert.True(smoke == null);
	}

	[Fact]
	public void EnteringTheRespawnTriggerReloadsTheLevel()
	{
		Start();
		GameObject old = tank;
		Play.Run("put PantherTank 50 3 0");
		Play.Run("2");
		// Entering the trigger at (50,3,0) destroys the tank and a new one appears at (0,1.01,0).
		Assert.True(old == null);
		Assert.InRange(Vector3.Distance(new Vector3(0, 1.01f, 0), tank.transform.position), 0, 0.01f);
	}

	[Fact]
	public void WheelsFollowTheSticksAndTheCamerasTurnAndTravel()
	{
		Start();
		Transform wheel = Play.Obj("WheelMeshL").transform, follow = Play.Obj("FollowCamera").transform;
		Play.Run("50 w");
		// Fifty frames of throttle leave the wheel mesh turned 100 degrees.
		Assert.Equal(100, Quaternion.Angle(wheel.localRotation, Quaternion.identity), 0);
		Assert.True(follow.rigidbody.freezeRotation);
		follow.rotation = Quaternion.identity;
		float angle = Quaternion.Angle(follow.rotation, Quaternion.LookRotation(tank.transform.position - follow.position));
		Play.Run("1");
		// With smoothing, one frame shrinks the angle to the tank by a factor of 1 minus 6 times
		// 0.02; with smoothing off it points straight at the tank.
		Assert.Equal(angle * (1 - 6 * 0.02f), Quaternion.Angle(follow.rotation, Quaternion.LookRotation(tank.transform.position - follow.position)), 1);
		follow.GetComponent<SmoothLookAt>().smooth = false;
		Play.Run("1");
		Assert.Equal(0, Quaternion.Angle(follow.rotation, Quaternion.LookRotation(tank.transform.position - follow.position)), 1);

		Transform intro = Play.Obj("IntroCamera").transform;
		// After 57 frames of 0.02 seconds, the intro camera has moved 2.5 units per second in x
		// and 1 in z from its start.
		Assert.InRange(Vector3.Distance(new Vector3(-11.95285f + 2.5f * 0.02f * 57, 1, -7.734857f + 0.02f * 57), intro.position), 0, 0.01f);
		Assert.Equal(new Vector3(20, 80, 0), intro.eulerAngles);
		// The camera stops by the end of its travel and then stays still.
		Play.Run("300");
		Vector3 end = intro.position;
		Play.Run("50");
		Assert.Equal(end, intro.position);
		Assert.True(end.x > 4.21f && end.z > -1.34f);
	}

	[Fact]
	public void GuiItemTurnsAboutItsCentreFlagSpinsAndTheLicenceLogsOnce()
	{
		// Loading the level prints the licence line exactly once.
		Assert.Single(Play.Log(Start).Split('\n'), l => l.StartsWith("Jordan Vale"));
		RotatableGuiItem item = Play.Obj("Compass").GetComponent<RotatableGuiItem>();
		// The compass angle grows 100 degrees per second, its 128-pixel rect sits at (136,36), and
		// GUI.matrix is back at unit scale.
		Assert.Equal(100 * Time.time, item.angle, 2);
		Assert.Equal(new Rect(136, 36, 128, 128), Play.Get(item, "rect"));
		Assert.Equal(1, GUI.matrix[0, 0]);
		Transform flag = Play.Obj("Flag").transform;
		float yaw = flag.eulerAngles.y;
		Play.Run("50");
		// The flag spins one degree per frame.
		Assert.Equal(yaw + 50, flag.eulerAngles.y, 1);
	}
}
