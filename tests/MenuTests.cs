// The main menu, its click sound and the advertising id, used as a player does through the example.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Expression-bodied, so each access runs FindObjectOfType again and picks up the menu of a
	/// reloaded scene rather than a stale one.
	/// </summary>
	guimenu menu => Get<guimenu>();

	[Fact]
	public void TheMenuOpensWithItsDialogsAndSettingsHiddenAndTheEntryAd()
	{
		// One assertion covers all three, so a failure does not say which dialog or setting was
		// showing.
		Assert.False(menu.quitMenu.activeSelf || menu.rateUs.activeSelf || menu.setting.enabled);
		Assert.True(menu.btn1.activeSelf);
		// The whole list is compared, so the entry ad must be the only ad shown when the menu
		// opens.
		Assert.Equal(new[] { "entry" }, allAds.shown);
	}

	[Fact]
	public void WithTheBoostBoughtBtn1IsHiddenAndNoAdShows()
	{
		GameDataExample.IsBoostPurchased = true;
		// Cleared before the reload so that any ad shown from here on, including a new entry ad,
		// would make the final assertion fail.
		allAds.shown.Clear();
		Application.LoadLevel(0);
		Do("wait 0.06", "rateWindow", "moreApps", "ExitGame");
		Assert.False(menu.btn1.activeSelf);
		Do("PlayGame");
		// Empty covers every command since the clear: the reload, rate, more apps, exit and play.
		Assert.Empty(allAds.shown);
	}

	[Fact]
	public void PlayShowsItsAdAndOpensTheLevelSelect()
	{
		Do("PlayGame");
		// [^1] reads the last ad shown, so ads shown earlier do not affect this check.
		Assert.Equal("play", allAds.shown[^1]);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheSoundButtonTurnsTheVolumeOffAndOnWithItsSprite()
	{
		var image = menu.volumeBtn.GetComponent<Image>();
		Do("triggerAudio");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("off", image.sprite.name);
		Do("triggerAudio");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("on", image.sprite.name);
	}

	[Fact]
	public void QuitAsksForARatingThenGoesBackOrQuits()
	{
		Do("ExitGame");
		Assert.Equal("exit", allAds.shown[^1]);
		Assert.True(menu.rateUs.activeSelf);
		// While the rating dialog is up, the play, exit and volume buttons are all disabled.
		Assert.False(menu.play.enabled || menu.exit.enabled || menu.volumeBtn.enabled);
		Do("noRate");
		Assert.True(menu.quitMenu.activeSelf);
		Do("NoPress");
		Assert.False(menu.quitMenu.activeSelf || Application.quitRequested);
		Assert.True(menu.play.enabled && menu.exit.enabled && menu.volumeBtn.enabled);
		// Rating now leads to the same quit dialog as declining.
		Do("ExitGame", "rateNow");
		Assert.True(menu.quitMenu.activeSelf);
		Do("YesPress");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RateAndMoreAppsShowTheirAdsAndOpenTheMarket()
	{
		Do("rateWindow", "moreApps");
		Assert.Equal(new[] { "entry", "rate", "moregames" }, allAds.shown);
		// The URLs must match in press order: the package first, then more apps.
		Assert.Equal(new[] { "market://details?id=" + allAds.PACKAGE_NAME, "market://details?id=" + allAds.MORE_APPS_URL }, Application.openedURLs);
	}

	[Fact]
	public void TheSteeringChoiceIsStoredAndClosesTheSettings()
	{
		Do("settings");
		Assert.True(menu.setting.enabled);
		Assert.False(menu.play.enabled);
		Do("optTouch");
		Assert.Equal("Touch", PlayerPrefs.GetString("optSteering"));
		Assert.False(menu.setting.enabled);
		Assert.True(menu.play.enabled);
		// Pressing ok closes the settings without choosing, and play is enabled again.
		Do("settings", "ok");
		Assert.False(menu.setting.enabled);
		Assert.True(menu.play.enabled);
	}

	[Fact]
	public void AClickPlaysOnceThenTheLoopingClipComesBackAndLaterClicksPlayOverIt()
	{
		var source = Find("ClickSound").GetComponent<AudioSource>();
		Do("Play_ButtonClickSound");
		Assert.Equal("click", source.clip.name);
		Assert.False(source.loop);
		// After the wait the click clip has been swapped back for the looping menu music.
		Do("wait 0.1");
		Assert.Equal("menu music", source.clip.name);
		Assert.True(source.loop && source.isPlaying);
		Do("Play_ButtonClickSound");
		Assert.Equal("click", source.clip.name);
	}

	[Fact]
	public void TheAdvertisingIdComesBackFromTheDevice()
	{
		GP_AdvertisingIdLoadResult result = null;
		// Subscribed before the call, and the lambda captures result, so the assertions see the
		// loaded value.
		GooglePlayUtils.ActionAdvertisingIdLoaded += r => result = r;
		Do("GetAdvertisingId");
		Assert.True(result.isSuccess);
		Assert.NotEmpty(result.id);
		Assert.False(result.isLimitAdTrackingEnabled);
	}

	[Fact]
	public void AnEmptyIdFailsAndAnAnswerWithoutABarThrows()
	{
		GP_AdvertisingIdLoadResult result = null;
		GooglePlayUtils.ActionAdvertisingIdLoaded += r => result = r;
		var utils = Find("GooglePlayUtils");
		// The answer is split at the bar; an empty part before it gives a failed result with a
		// null id.
		utils.SendMessage("OnAdvertisingIdLoaded", "|false");
		Assert.False(result.isSuccess);
		Assert.Null(result.id);
		// With no bar there is no second part, and SendMessage reports the
		// IndexOutOfRangeException wrapped in a TargetInvocationException.
		var thrown = Assert.Throws<TargetInvocationException>(() => utils.SendMessage("OnAdvertisingIdLoaded", "no bar"));
		Assert.IsType<IndexOutOfRangeException>(thrown.InnerException);
	}
}
