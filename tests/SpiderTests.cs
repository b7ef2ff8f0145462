/*
 * Exercises the spider level. Spiders wake when the player comes near, a woken spider turns, walks
 * and attacks, and bullet hits kill it. Targets stand up when the player is near and fall after
 * repeated hits. Each test reloads the level through Play.Level, which clears the shared enemy
 * list and current target. It then moves the player with put commands and advances frames.
 */
using UnityEngine;
using Xunit;

public class SpiderTests
{
	/// <summary>
	/// The spider is looked up by name on every access, so it reads null once the object is
	/// destroyed, which the kill test relies on.
	/// </summary>
	static GameObject spider => Play.Obj("spider1");
	static GameObject target => Play.Obj("target1");

	[Fact]
	public void SpidersNearThePlayerWakeOthersSleepAndTheSwirlGoesAfterThreeSeconds()
	{
		Play.Level("Spiders");
		Play.Run("5");
		Assert.False(spider.GetComponent<enemyController>().enabled);
		// Asleep, the spider stays at a tenth of its full scale; once woken it is checked at full
		// scale 1.
		Assert.Equal(0.1f, spider.transform.localScale.x);
		Play.Run("put Player 8 0.5 0");
		Play.Run("140");
		Assert.True(spider.GetComponent<enemyController>().enabled);
		Assert.Equal(1, spider.transform.localScale.x);
		// spider2 stays asleep, so only spiders near the player's new position wake.
		Assert.False(Play.Obj("spider2").GetComponent<enemyController>().enabled);
		Assert.NotNull(Play.Obj("Swirl1"));
		// The swirl still exists after 145 frames and is gone twelve frames later.
		Play.Run("12");
		Assert.Null(Play.Obj("Swirl1"));
	}

	[Fact]
	public void AnAwakeSpiderTurnsWalksToThePlayerAndAttacksUntilTheMenuLoads()
	{
		Play.Level("Spiders");
		Play.Run("put Player 8 0.5 0");
		Play.Run("1");
		// After one frame the spider has turned between 0.1 and 1.21 degrees, so it turns
		// gradually and not at once.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, spider.transform.eulerAngles.y)), 0.1f, 1.21f);
		Vector3 before = spider.transform.position;
		Play.Run("1");
		// One frame of walking moves the spider about 0.2 units.
		Assert.InRange(Vector3.Distance(before, spider.transform.position), 0.19f, 0.201f);
		Assert.Equal("move", spider.animation.playing);
		Assert.True(spider.audio.isPlaying);
		Play.Run("30");
		// Thirty frames later it faces yaw 270, stays level at height 0.5, and plays the attack
		// animation.
		Assert.Equal(270, spider.transform.eulerAngles.y, 1);
		Assert.Equal(0, spider.transform.eulerAngles.x);
		Assert.Equal(0.5f, spider.transform.position.y, 2);
		Assert.Equal("attack2", spider.animation.playing);
		float life = enemyController.playLife;
		Play.Run("10");
		// Ten frames of attack take ten points from the shared static player life, one per frame.
		Assert.Equal(life - 10, enemyController.playLife);
		// With life set to 3, five frames drain it, and then level 0 loads with its UI object.
		enemyController.playLife = 3;
		Play.Run("5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Play.Obj("UI"));
	}

	[Fact]
	public void TwentyBulletHitsByTriggerOrCollisionKillASpider()
	{
		Play.Level("Spiders");
		Play.Run("put Player 8 0.5 0");
		Play.Run("30");
		GameObject bullet = Play.Obj("playerBullet");
		for (int i = 0; i < 20; i++)
		{
			// Alternating isTrigger sends even hits as trigger events and odd hits as collisions,
			// so both paths count toward the twenty.
			bullet.GetComponent<BoxCollider>().isTrigger = i % 2 == 0;
			bullet.transform.position = spider.transform.position;
			Play.Run("1");
			// Every hit but the last leaves a fire effect; on the twentieth the spider dies, so no
			// effect is required.
			Assert.True(i == 19 || Play.Count("fireEffect(Clone)") > 0);
			// Moving the bullet away for a frame parts it from the spider, so the next placement
			// is a new contact.
			Play.Run("put playerBullet -5 0.5 5");
			Play.Run("1");
		}
		Assert.Null(spider);
		Assert.Equal(1, enemyController.scores);
		Assert.NotNull(Play.Obj("spiderExplosion(Clone)"));
		// A spider that starts later keeps the score and the player's life.
		float life = enemyController.playLife;
		GameObject late = (GameObject)Object.Instantiate(Play.Obj("spider2"), new Vector3(0, 0.5f, 30), Quaternion.identity);
		late.GetComponent<enemyController>().enabled = true;
		Play.Run("1");
		// Life below 500 shows the player was already hurt, so equal life and an unchanged score
		// show the new spider reset neither.
		Assert.True(life < 500 && life == enemyController.playLife && enemyController.scores == 1);
	}

	[Fact]
	public void TargetsFaceThePlayerStandWhenNearAndFallAfterSixHits()
	{
		Play.Level("Spiders");
		Play.Run("put Player -15 0.5 8");
		Play.Run("30");
		// From (-15,0.5,8) the socle turns to yaw 0 and the target stands upright at identity
		// rotation.
		Assert.Equal(0, Play.Obj("targetSocle1").transform.eulerAngles.y, 1);
		Assert.Equal(0, Quaternion.Angle(target.transform.localRotation, Quaternion.identity), 1);
		for (int i = 0; i < 6; i++) Play.Run("send target1 Hit 1");
		Play.Run("30");
		// Six Hit messages leave the target lying at 90 degrees.
		Assert.Equal(90, Quaternion.Angle(target.transform.localRotation, Quaternion.identity), 1);
		// At (0,0.5,8) the hit count resets to 0 while the target stays down; back at the first
		// spot it stands again.
		Play.Run("put Player 0 0.5 8");
		Play.Run("30");
		Assert.Equal(0, target.GetComponent<TargetMSP>().hit);
		Assert.Equal(90, Quaternion.Angle(target.transform.localRotation, Quaternion.identity), 1);
		Play.Run("put Player -15 0.5 8");
		Play.Run("30");
		Assert.Equal(0, Quaternion.Angle(target.transform.localRotation, Quaternion.identity), 1);
	}
}
