/*
 * Loads the menu level, clicks away from the buttons, then clicks the exit and start buttons and
 * checks each result. It then checks that each listed level runs a hundred frames with no errors.
 */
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
		// A click on the exit button must make Run return false and also set the host's quit flag.
		Assert.True(Play.Run("1 mouse0 mouse=512,414") == false && Host.quit);
		string log = Play.Log(() =>
		{
			Play.Level("Menu");
			Play.Run("1 mouse0 mouse=512,354");
		});
		// Newlines become bars so that everything printed while loading the menu and pressing
		// start can be compared as one string.
		Assert.Equal("AdMob: initialised|AdMob: small banner shown|AdMob: game over, an interstitial ad would show here|", log.Replace('\n', '|'));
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
