using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ClicksOffTheButtonsDoNothingStartLoadsSpidersExitQuits()
	{
		Play.Level("Menu");
		Play.Run("1 mouse0 mouse=20,20");
		Assert.Equal(0, Application.loadedLevel);
		Play.Run("1");
		Assert.True(Play.Run("1 mouse0 mouse=512,414") == false && Host.quit);
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		Play.Level("Menu");
		Play.Run("1 mouse0 mouse=512,354");
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Equal("AdMob: initialised|AdMob: small banner shown|AdMob: game over, an interstitial ad would show here|", log.ToString().Replace('\n', '|'));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Obj("spider1"));
	}

	[Theory]
	[InlineData("Menu")]
	[InlineData("Spiders")]
	[InlineData("J3")]
	[InlineData("PantherTank")]
	public void EachLevelRunsAHundredFramesWithoutAnError(string level)
	{
		Play.Level(level);
		Play.Run("100");
		Assert.Equal(0, Host.errors);
	}
}
