/*
 * Checks the level selection scene: unlocking on open, loading an unlocked level with its settings
 * and a reset state, the tutorial and the ad shown per level, the locked-level popup, the image ad
 * and the back key.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Play
{
	[Fact]
	public void OpeningUnlocksTheFirstDoorsAndShowsTheCoins()
	{
		PlayerPrefs.SetInt("Coins", 70);
		Load(1);
		Assert.Equal("70", Get<Text>("Coins").text);
		Assert.All(new[] { "door1", "door2", "ChefDoor" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
	}

	[Fact]
	public void UnlockedLevelLoadsWithItsSettingsAndAFreshState()
	{
		GameManager game = GameManager.Instance;
		game.HappyCounter = 5;
		game.demandTapped = 2;
		game.CanTap = false;
		Pick(4);
		// Order: level, guests, target, cash per guest, cash per request, average tasks, time,
		// then the reset happy count and selected request; values set on the game beforehand must
		// not survive.
		Assert.Equal(new[] { 4, 7, 3, 25, 15, 3, 210, 0, -1 },
			new[] { game.levelNumber, game.NumberOfCustomers, game.customerTobeServed, game.CashPerCustomer, game.CashPerActivity, game.AverageTask, game.TimeInLevel, game.HappyCounter, game.demandTapped });
		Assert.True(game.CanTap);
		Assert.NotNull(Find("GamePlay"));
	}

	[Fact]
	public void TutorialRunsOnTheFirstPickOnly()
	{
		Pick(1, tutorial: true);
		Assert.True(GameManager.Instance.IsTutorial);
		Pick(1, tutorial: true);
		Assert.False(GameManager.Instance.IsTutorial);
	}

	/// <summary>
	/// Level 1 shows an interstitial, 2 the image ad, 3 a Vungle video and 5 no ad.
	/// </summary>
	[Theory]
	[InlineData(1, "interstitial shown")]
	[InlineData(2, "image ad")]
	[InlineData(3, "Vungle plays vungle-placement")]
	[InlineData(5, null)]
	public void EachLevelShowsItsAdThenLoadsTheGameplay(int level, string ad)
	{
		// Loading the menu first with FirstTimeFlag false sets the ads up, and boolyesno yes
		// allows the image ad.
		TsAdsManager.FirstTimeFlag = false;
		GameManager.Instance.boolyesno = "yes";
		Load(0);
		Pick(level);
		Assert.NotNull(Find("GamePlay"));
		Assert.Equal(ad == "image ad", Find("ImageAd") != null);
		// Each ad line is logged only for its own level.
		Assert.All(new[] { "interstitial shown", "Vungle plays" }, line => Assert.Equal(ad != null && ad.StartsWith(line), Log.Contains(line)));
	}

	[Fact]
	public void LockedLevelShowsItsPopupAndLoadsNothing()
	{
		Load(1);
		Click("Level3");
		Wait(0.1f);
		Assert.NotNull(Find("Locked3"));
		Assert.Null(Find("GamePlay"));
		Click("Close");
		Assert.Null(Find("Locked3"));
	}

	[Fact]
	public void ImageAdShowsOverTheGameplayOnYesOpensItsLinkAndCloses()
	{
		GameManager.Instance.boolyesno = "yes";
		GameManager.Instance.link = "market://details?id=ad";
		GameManager.Instance.texture = new Texture2D(320, 100, TextureFormat.DXT1, false);
		Pick(2);
		Assert.NotNull(Find("GamePlay"));
		Assert.Same(GameManager.Instance.texture, Get<RawImage>("AdImage").texture);
		Click("AdImage");
		Assert.Contains("[open market://details?id=ad]", Log);
		Click("CloseAd");
		Assert.Null(Find("ImageAd"));
		GameManager.Instance.boolyesno = "no";
		Pick(2);
		Assert.Null(Find("ImageAd"));
	}

	[Fact]
	public void BackKeyReturnsToTheMainMenu()
	{
		Load(1);
		Back();
		Assert.NotNull(Find("MainMenu"));
	}
}
