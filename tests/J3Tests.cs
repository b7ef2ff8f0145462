/*
 * Plays the J3 level through its shooter mechanics, checking movement, jumping, the pulse rifle,
 * missiles, target cycling, the lock-on cursor, enemy bots, power-ups, the HUD and the game-state
 * menus. Each test reloads the level with Play.Level, then advances it with Play.Run strings that
 * start with a count and may add a held key, mouse button, axis value or a put command. Values are
 * checked through Play.Get, J3's getters, Host.Live and Cam.gameState. Assert.Equal on Vector3
 * goes through the stub's Equals, so positions match within 1e-5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J3Tests
{
	static GameObject j3 => Play.Obj("J3");
	static J3 player => j3.GetComponent<J3>();
	static GameObject Target => J3.GetEnemyList()[J3.GetCurrentTarget()];

	[Fact]
	public void WalksStrafesTurnsJumpsAndLands()
	{
		Play.Level("J3");
		Play.Run("5");
		Vector3 start = j3.transform.position;
		Play.Run("50 w");
		// Fifty runs holding w must add 5 to z, checked to one decimal place.
		Assert.Equal(start.z + 5, j3.transform.position.z, 1);
		Assert.Equal("runF", j3.animation.playing);
		Assert.Equal("run", Play.Get(player, "state"));
		Play.Run("50 s");
		Play.Run("50 a");
		// s takes back 3 of the 5 forward units and a moves 3 along x, so the net offset is (-3,
		// 0, 2).
		Assert.Equal(start + new Vector3(-3, 0, 2), j3.transform.position);
		Play.Run("1 Mouse_X=90");
		Assert.Equal(90, j3.transform.eulerAngles.y, 1);
		Play.Run("1 space");
		Play.Run("10");
		Assert.True(Play.Obj("sndJump").audio.isPlaying && (bool)Play.Get(player, "airborne"));
		Assert.True(j3.transform.position.y > start.y + 0.5f);
		Assert.Equal("jump", j3.animation.playing);
		Assert.True(Play.Obj("particleJetpackSmoke").renderer.enabled);
		Play.Run("100");
		Assert.False((bool)Play.Get(player, "airborne"));
		// The jump has to end back at the starting height, to two decimal places.
		Assert.Equal(start.y, j3.transform.position.y, 2);
		Assert.False(Play.Obj("particleJetpackPrefab").renderer.enabled);
		Play.Run("1 space");
		Assert.True((bool)Play.Get(player, "airborne"));
	}

	[Fact]
	public void PulseRifleFiresTenTimesASecondAtTheCurrentTargetUntilAmmoRunsOut()
	{
		Play.Level("J3");
		Play.Run("5");
		Play.Run("50 mouse0");
		// From 200, a range of 190 to 192 allows 8 to 10 shots in 50 runs.
		Assert.InRange(player.GetAmmo(), 190, 192);
		GameObject shot = Host.Live.Last(o => o.tag == "bullet");
		Assert.Same(Target, Play.Get(shot.GetComponent<Bullet>(), "theTarget"));
		Assert.True(Play.Obj("AlienPulseRifle").audio.isPlaying);
		Play.Run("1");
		Assert.False(Play.Obj("AlienPulseRifle").audio.isPlaying);
		Play.Set(player, "ammo", 0);
		GameObject[] shots = Host.Live.Where(o => o.tag == "bullet").ToArray();
		Play.Run("20 mouse0");
		// GameObject has no Equals override, so Except compares references and any new bullet
		// would remain.
		Assert.Empty(Host.Live.Where(o => o.tag == "bullet").Except(shots));
	}

	[Fact]
	public void MissilesDestroyTheCurrentTargetOnlyWithinRange()
	{
		Play.Level("J3");
		Play.Run("5");
		GameObject bot = Target;
		Play.Run("1 mouse1");
		// One press of mouse1 spawns two missiles and takes ammo from 10 to 8.
		Assert.Equal(2, Play.Count("missle(Clone)"));
		Assert.Equal(8, player.GetMissleAmmo());
		Play.Run("100");
		// The held reference compares equal to null through the stub's operator once the bot is
		// destroyed.
		Assert.True(bot == null);
		Assert.DoesNotContain(bot, J3.GetEnemyList());
		// Moved to z -40, the target is out of range, so a further press neither fires nor spends
		// ammo.
		Play.Run("put J3 0 1 -40");
		Play.Run("5");
		Play.Run("1 mouse1");
		Assert.Equal(8, player.GetMissleAmmo());
		Assert.Equal(0, Play.Count("missle(Clone)"));
	}

	[Fact]
	public void FStepsThroughTheNearBotsAndOnlyTheCurrentOneHasACursor()
	{
		Play.Level("J3");
		Play.Run("5");
		Assert.Equal(2, J3.GetEnemyList().Count);
		// Only bots within z 20 enter the list, and two do.
		Assert.DoesNotContain(J3.GetEnemyList(), bot => bot.transform.position.z > 20);
		Play.Run("1 f");
		Play.Run("5");
		Assert.Equal(1, J3.GetCurrentTarget());
		Assert.Single(Host.Live, o => o.name == "lockOn(Clone)");
		Assert.Same(Target, Play.Get(Host.Live.Single(o => o.name == "lockOn(Clone)").GetComponent<LockOn>(), "theTarget"));
		Play.Run("1 f");
		// With two bots, f steps the index 0, 1 and then back to 0.
		Assert.Equal(0, J3.GetCurrentTarget());
	}

	[Fact]
	public void SetCurrentTargetStopsAtTheLastEntry()
	{
		Play.Level("J3");
		Play.Run("5");
		J3.SetCurrentTarget(5);
		// An index of 5 is clamped to Count - 1, which is 1 here.
		Assert.Equal(J3.GetEnemyList().Count - 1, J3.GetCurrentTarget());
		Play.Run("1 mouse1");
		Play.Run("100");
		Play.Run("10 mouse0");
		// Firing after the missile removes a bot must log no error, even though the index was at
		// the last entry.
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void LockOnCursorFliesFromTheCameraAndSticksToItsBot()
	{
		Play.Level("J3");
		Play.Run("2");
		GameObject cursor = Play.Obj("lockOn(Clone)");
		// After two runs the cursor is still within 0.05 of the camera.
		Assert.InRange(Vector3.Distance(Play.Obj("Camera").transform.position, cursor.transform.position), 0, 0.05f);
		Play.Run("10");
		// While flying, the cursor's scale equals its distance to the target, to one decimal
		// place.
		Assert.Equal(Vector3.Distance(cursor.transform.position, Target.transform.position), cursor.transform.localScale.x, 1);
		Play.Run("60");
		Assert.Equal(Target.transform.position, cursor.transform.position);
		// Once it arrives, the cursor sits on the target at a scale of 0.5.
		Assert.Equal(0.5f, cursor.transform.localScale.x);
	}

	[Fact]
	public void NearBotsTurnAndShootJ3FarBotsPatrol()
	{
		Play.Level("J3");
		Play.Run("100");
		// The far bot is any eyeBot beyond z 20, which is outside the targeting range.
		GameObject near = Target, far = Host.Live.First(o => o.name == "eyeBot" && o.transform.position.z > 20);
		Assert.Equal("shoot", near.animation.playing);
		Assert.True(near.transform.Find("lookAtMesh/gun").audio.isPlaying);
		Assert.Equal("idle", far.animation.playing);
		Assert.Contains(Host.Live, o => o.tag == "bulletEnemy");
		// Enemy fire must have hit J3, but must not have taken it below 80.
		Assert.InRange(player.GetHealth(), 80, 99);
	}

	[Fact]
	public void BotsLoseHealthToBulletsThenExplode()
	{
		Play.Level("J3");
		Play.Run("5");
		GameObject bot = Target;
		Play.Run("40 mouse0");
		Assert.True(bot.transform.Find("lookAtMesh").audio.isPlaying);
		// Forty runs of fire leave the bot between 26 and 29 health.
		Assert.InRange((int)Play.Get(bot.GetComponent<EyeBot>(), "health"), 26, 29);
		Play.Run("300 mouse0");
		Assert.True(bot == null);
		Assert.DoesNotContain(bot, J3.GetEnemyList());
		GameObject debris = Play.Obj("debris1");
		Assert.True(debris.rigidbody.velocity.magnitude > 0);
		Play.Run("450");
		// The debris flies off and is gone after 450 more runs.
		Assert.True(debris == null);
	}

	[Fact]
	public void PowerUpsFillUpToTheLimitsAndComeBack()
	{
		Play.Level("J3");
		Play.Run("1");
		// Disabling the bots leaves the pickups as the only thing that changes health and ammo.
		foreach (GameObject bot in Host.Live.Where(o => o.name == "eyeBot")) bot.GetComponent<EyeBot>().enabled = false;
		Play.Set(player, "health", 90);
		Play.Run("100 mouse0");
		Play.Run("1 mouse1");
		Play.Run("30 s");
		// Starting at 90, a health pickup caps at 100.
		Assert.Equal(100, player.GetHealth());
		Assert.True(Play.Obj("j3EnemyLookPoint").audio.isPlaying);
		Play.Run("18 w");
		Play.Run("60 a");
		Assert.Equal(200, player.GetAmmo());
		Play.Run("60 d");
		Play.Run("60 d");
		Assert.Equal(10, player.GetMissleAmmo());
		// The taken health pickup is queued and absent from the level until 250 runs later, when
		// it returns at (0, 0.5, -2.5).
		Assert.Equal(0, PowerUpMaker.healthQue);
		Assert.Null(GameObject.FindWithTag("powerUpHealth"));
		Play.Run("250");
		Assert.Equal(1, PowerUpMaker.healthQue);
		Assert.Equal(new Vector3(0, 0.5f, -2.5f), GameObject.FindWithTag("powerUpHealth").transform.position);
	}

	[Fact]
	public void PlayShowsTheHudAndTheCameraFollowsJ3()
	{
		Play.Level("J3");
		Play.Run("10 w");
		Assert.Equal("play", Cam.gameState);
		Assert.True(Play.Obj("iconBullet").GetComponent<GUITexture>().enabled && Play.Obj("textAmmo").GetComponent<GUIText>().enabled);
		Assert.Equal(player.GetHealth().ToString(), Play.Obj("textHealth").GetComponent<GUIText>().text);
		Assert.Equal("200", Play.Obj("textAmmo").GetComponent<GUIText>().text);
		Assert.Equal("10", Play.Obj("textMissleAmmo").GetComponent<GUIText>().text);
		Assert.False(Play.Obj("title").GetComponent<GUITexture>().enabled || Play.Obj("menuGameOver").GetComponent<GUITexture>().enabled || Play.Obj("iconRetry").GetComponent<GUITexture>().enabled);
		// During play the camera sits exactly on cameraPos.
		Assert.Equal(Play.Obj("cameraPos").transform.position, Play.Obj("Camera").transform.position);
	}

	[Fact]
	public void GameOverVictoryEscapeAndMenus()
	{
		Play.Level("J3");
		Play.Run("5");
		Play.Set(player, "health", 0);
		Play.Run("1");
		// Zero health destroys J3, spawns an explosion and unlocks the cursor.
		Assert.True(Play.Obj("J3") == null && Play.Obj("explosion(Clone)") != null && !Screen.lockCursor);
		Assert.True(Play.Obj("menuGameOver").GetComponent<GUITexture>().enabled && Play.Obj("iconRetry").GetComponent<GUITexture>().enabled);
		Assert.False(Play.Obj("iconBullet").GetComponent<GUITexture>().enabled);

		Play.Level("J3");
		Play.Run("5");
		// Destroying every bot is enough to show the victory menu.
		foreach (GameObject bot in Host.Live.Where(o => o.name == "eyeBot").ToList()) Object.Destroy(bot);
		Play.Run("2");
		Assert.True(Play.Obj("iconVictory").GetComponent<GUITexture>().enabled && Play.Obj("iconMainMenu").GetComponent<GUITexture>().enabled);

		Play.Level("J3");
		Play.Run("5");
		Play.Run("1 escape");
		Play.Run("1");
		// Escape during play leads to makeSelection rather than quitting.
		Assert.True(!Host.quit && Play.Obj("J3") == null && Cam.gameState == "makeSelection");
		Assert.True(Play.Obj("iconRetry").GetComponent<GUITexture>().enabled && !Play.Obj("cityAudio").audio.isPlaying);
		// Cam.gameState is set directly to reach the main menu and the controls screen.
		Cam.gameState = "mainMenu";
		Play.Run("1");
		Assert.True(Play.Obj("title").GetComponent<GUITexture>().enabled && Play.Obj("iconStart").GetComponent<GUITexture>().enabled);
		Assert.NotEqual(0, Play.Obj("lockOnGUI").transform.eulerAngles.y);
		Cam.gameState = "controls";
		Play.Run("1");
		Assert.True(Play.Obj("menuControls").GetComponent<GUITexture>().enabled);
		Play.Run("1 escape");
		Assert.Equal("mainMenu", Cam.gameState);
		Play.Run("1");
		Play.Run("1 escape");
		// Escape returns from controls to mainMenu, and a second escape from mainMenu quits.
		Assert.True(Host.quit);
	}
}
