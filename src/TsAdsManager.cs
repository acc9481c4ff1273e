/*
 * Sets up ad networks and analytics once per app session and exposes static calls for banners,
 * interstitials, video ads and the store rating page. Start copies the Android IDs entered in the
 * Inspector into static fields, guarded by the static FirstTimeFlag. The static Show methods read
 * those copies, so they depend on Start having run once on some instance. Banner and interstitial
 * calls go through EasyMobile's Advertising API with Audience Network, while Unity Ads and Vungle
 * are called directly.
 */
using UnityEngine;
using EasyMobile; // To show an interstitial or banner Ad using EM API

public class TsAdsManager : MonoBehaviour
{
    #region Instance_Variables
    [Header("Google Ad Id's")]
    public string PSUnityID = string.Empty;
    public string PSVungleAd = string.Empty;
    public string PSPlacementID = string.Empty;
    public string GooglePackage = string.Empty;
    [Space(20)]
    private static string AndroidUnityIDLoc = null;

    [Header("Apple Ad Id's")]
    public string APUnityID = string.Empty;
    public string ApVungleAd = string.Empty;
    public string ApPlacementID = string.Empty;
    public string AppleUrlLoc = string.Empty;

    private static string IOSUnityIDLoc;
    private static string AndroidvungleIDLoc;
    private static string IOSvungleIDLoc;
    private static string Androidvungleplacement;
    private static string IOSvungleIDplacemnet;

    private static string GooglePackageLoc;
    private static string AppleUrl;
    public static bool FirstTimeFlag = false;
    #endregion
    void Start()
    {
        // FirstTimeFlag is static, so only the first TsAdsManager to start initializes; later
        // instances skip this whole block.
        if (FirstTimeFlag == false)
        {
            FirstTimeFlag = true;
            AndroidUnityIDLoc = PSUnityID;
            AndroidvungleIDLoc = PSVungleAd;
            Androidvungleplacement = PSPlacementID;
            GooglePackageLoc = GooglePackage;
            InitializeUnityAds();
            InitializevungleAds();
            // Preloads an interstitial so the first showfb call has one ready.
            Advertising.LoadInterstitialAd(InterstitialAdNetwork.AudienceNetwork, AdPlacement.Default);
            Advertising.ShowBannerAd(BannerAdNetwork.AudienceNetwork, BannerAdPosition.Top, BannerAdSize.SmartBanner);
            Analytics.init();
        }



    }
    public static void ShowBanner()
    {
        Advertising.ShowBannerAd(BannerAdNetwork.AudienceNetwork, BannerAdPosition.Top, BannerAdSize.SmartBanner);
    }

    public static void HideBanner()
    {
        Advertising.HideBannerAd(BannerAdNetwork.AudienceNetwork, AdPlacement.Default);
    }
    public void InitializeUnityAds()
    {
        // Reads the static copy made in Start, so this must run after those assignments.
        string GameId = AndroidUnityIDLoc;
        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(GameId);
        }
    }
    public void InitializevungleAds()
    {
        string GameId = AndroidvungleIDLoc;
        Debug.Log("gameidf" + GameId);
        Vungle.init(GameId);

    }
    /// <summary>
    /// Plays the Vungle placement that Start copied from PSPlacementID.
    /// </summary>
    public static void showvungleAds()
    {
        string GameId = Androidvungleplacement;
        Debug.Log("gameidP" + GameId);
        Vungle.playAd(GameId);

    }
   
    /// <summary>
    /// Shows the placement named video only when Unity Ads reports it ready; otherwise the call
    /// does nothing.
    /// </summary>
    public static void ShowUnityAd()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady("video"))
        {
            UnityEngine.Advertisements.Advertisement.Show("video");
        }
    }
    /// <summary>
    /// Shows the current interstitial and immediately requests the next one, so one stays loaded
    /// between calls.
    /// </summary>
    public static void showfb()
    {
        Advertising.ShowInterstitialAd(InterstitialAdNetwork.AudienceNetwork, AdPlacement.Default);
        Advertising.LoadInterstitialAd(InterstitialAdNetwork.AudienceNetwork, AdPlacement.Default);
    }
    public static void RateUs()
    {
        // Skipped while the exit dialog flag is set on the shared GameManager.
        if (!GameManager.Instance.b_ExitDialogEnable)
        {
            // Opens the store listing for the package name copied in Start.
            Application.OpenURL("market://details?id=" + GooglePackageLoc);
        }
    }

    public static void LoadMoreFun()
    {

    }




}
