/*
 * Checks the main menu scene: the timed intro, the Play button's loading and unlock, the rate,
 * policy and exit dialogs, background music across scene loads and ad setup, then, with an ad
 * server running for a class, how ad data is fetched. Outcomes are read from objects, PlayerPrefs
 * and captured console lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void IntroSlidesEachElementInThenEnablesItsAnimator()
	{
		// Each element slides in and only then gets its animator: Character by 1.1 seconds at x =
		// 2.28, the others by 5.6.
		Load(0);
		Wait(0.5f);
		Assert.False(Get<Animator>("Character").enabled);
		Wait(0.6f);
		Assert.Equal(2.28f, Find("Character").transform.position.x);
		Assert.True(Get<Animator>("Character").enabled);
		Assert.False(Get<Animator>("Logo").enabled);
		Wait(4.5f);
		Assert.All(new[] { "Logo", "Play", "RateUs" }, name => Assert.True(Get<Animator>(name).enabled));
		Assert.Equal(-361, Find("Policy").transform.localPosition.x);
	}

	[Fact]
	public void PlayFillsTheLoadingBarUnlocksLevelOneAndLoadsTheSelection()
	{
		Load(0);
		Click("Play");
		// The bar is about 2 wide after 2 seconds; Level1 is unlocked and the selection loaded
		// only by 3.3 seconds.
		Wait(2);
		Assert.InRange(Get<SpriteRenderer>("LoadingBar").size.x, 1.9f, 2.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
		Wait(1.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.NotNull(Find("LevelSelection"));
	}

	[Fact]
	public void RateUsOpensTheStorePageUnlessTheExitDialogFlagIsSet()
	{
		TsAdsManager.FirstTimeFlag = false;
		Load(0);
		Click("RateUs");
		Assert.Contains("[open market://details?id=com.example.hotel]", Log);
		// With b_ExitDialogEnable set, RateUs opens nothing, so the count of opened pages stays 1.
		GameManager.Instance.b_ExitDialogEnable = true;
		Click("RateUs");
		GameManager.Instance.b_ExitDialogEnable = false;
		Assert.Equal(1, Count("[open"));
	}

	[Fact]
	public void PolicyPopupHoldsTheOtherButtonsAndTheBackKeyUntilOk()
	{
		Load(0);
		Click("Policy");
		// While the policy popup is up, Play, RateUs and the back key do nothing.
		Click("Play");
		Click("RateUs");
		Back();
		Assert.NotNull(Find("PolicyPopup"));
		Assert.Null(Find("LoadingScreen"));
		Assert.Null(Find("ExitPopup"));
		Assert.Equal(0, Count("[open"));
		Click("OK");
		Assert.Null(Find("PolicyPopup"));
		Back();
		Assert.NotNull(Find("ExitPopup"));
	}

	[Fact]
	public void BackKeyAsksToExitNoClosesAndYesQuits()
	{
		Load(0);
		Back();
		Click("No");
		Assert.Null(Find("ExitPopup"));
		Assert.False(Engine.quit);
		Back();
		Click("Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OneBackgroundMusicLivesAcrossSceneLoads()
	{
		Load(0);
		GameObject music = Find("BgSound");
		Load(1);
		Load(0);
		Assert.Same(music, Engine.Scene.Single(g => g.name == "BgSound"));
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AdsAreSetUpOncePerRun()
	{
		// FirstTimeFlag false lets this run set the ads up; loading the menu twice must still log
		// each setup line once.
		TsAdsManager.FirstTimeFlag = false;
		Load(0);
		Load(0);
		Assert.All(new[] { "Unity Ads initialised with 1000001", "Vungle initialised with vungle-app-id", "interstitial loaded", "banner shown at Top", "[analytics] started" },
			line => Assert.Equal(1, Count(line)));
	}

	[Fact]
	public void AdHelpersReachTheirServices()
	{
		TsAdsManager.FirstTimeFlag = false;
		Load(0);
		TsAdsManager.ShowBanner();
		TsAdsManager.HideBanner();
		TsAdsManager.ShowUnityAd();
		TsAdsManager.showvungleAds();
		TsAdsManager.showfb();
		TsAdsManager.showfb();
		Assert.Equal(2, Count("banner shown"));
		Assert.Equal(1, Count("banner hidden"));
		Assert.Equal(1, Count("Unity Ads shows video"));
		Assert.Equal(1, Count("Vungle plays vungle-placement"));
		Assert.Equal(2, Count("interstitial shown"));
	}
}

/// <summary>
/// The xUnit class fixture starts one web server for every test of this class and kills it
/// afterwards.
/// </summary>
public class AdServerTests : Play, IClassFixture<AdServer>
{
	readonly AdServer server;

	public AdServerTests(AdServer server)
	{
		this.server = server;
	}

	[Fact]
	public void ImageAdDataIsFetchedFromTheAdServer()
	{
		Scenes.AdServer = server.Address;
		Load(0);
		Assert.Equal("market://details?id=com.example.advertised", GameManager.Instance.link);
		Assert.Equal("yes", GameManager.Instance.boolyesno);
		Assert.Equal(320, GameManager.Instance.texture.width);
		Assert.Equal(100, GameManager.Instance.texture.height);
	}

	[Fact]
	public void FailedOrOfflineRequestsLeaveTheFieldsUnchanged()
	{
		GameManager.Instance.link = "old link";
		GameManager.Instance.boolyesno = "no";
		Texture2D texture = GameManager.Instance.texture = new Texture2D(4, 4, TextureFormat.DXT1, false);
		Scenes.AdServer = server.Address + "/missing";
		Load(0);
		// Each of the three requests to the missing path logs a 404 and no image loads; offline,
		// no request changes the fields.
		Assert.Equal(3, Count("404"));
		Assert.False(Log.Contains("Image is Loaded"));
		Application.internetReachability = NetworkReachability.NotReachable;
		Scenes.AdServer = server.Address;
		Load(0);
		Assert.Equal("old link", GameManager.Instance.link);
		Assert.Equal("no", GameManager.Instance.boolyesno);
		Assert.Same(texture, GameManager.Instance.texture);
	}
}
