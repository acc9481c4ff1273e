// Stand-ins for the ad and analytics services: EasyMobile's Advertising, Vungle, Unity Ads and the
// analytics calls. Ad services are not rebuilt here: each call prints one line of what the service
// would do, and no network is reached.
using System;

namespace EasyMobile
{
	public enum InterstitialAdNetwork { AudienceNetwork }

	public enum BannerAdNetwork { AudienceNetwork }

	public enum BannerAdPosition { Top }

	public enum BannerAdSize { SmartBanner }

	public class AdPlacement
	{
		public static readonly AdPlacement Default = new AdPlacement();
	}

	public static class Advertising
	{
		static bool interstitialLoaded;

		public static void LoadInterstitialAd(InterstitialAdNetwork network, AdPlacement placement)
		{
			interstitialLoaded = true;
			Console.WriteLine("[ad] " + network + " interstitial loaded");
		}

		/// <summary>Shows only a loaded interstitial, which is then spent.</summary>
		public static void ShowInterstitialAd(InterstitialAdNetwork network, AdPlacement placement)
		{
			Console.WriteLine(interstitialLoaded ? "[ad] " + network + " interstitial shown" : "[ad] no interstitial loaded");
			interstitialLoaded = false;
		}

		public static void ShowBannerAd(BannerAdNetwork network, BannerAdPosition position, BannerAdSize size)
		{
			Console.WriteLine("[ad] " + network + " banner shown at " + position);
		}

		public static void HideBannerAd(BannerAdNetwork network, AdPlacement placement)
		{
			Console.WriteLine("[ad] " + network + " banner hidden");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId)
		{
			initialized = true;
			Console.WriteLine("[ad] Unity Ads initialised with " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return initialized && placementId == "video";
		}

		public static void Show(string placementId)
		{
			Console.WriteLine("[ad] Unity Ads shows " + placementId);
		}
	}
}

public static class Vungle
{
	public static void init(string appId)
	{
		Console.WriteLine("[ad] Vungle initialised with " + appId);
	}

	public static void playAd(string placementId)
	{
		Console.WriteLine("[ad] Vungle plays " + placementId);
	}
}

public static class Analytics
{
	public static void init()
	{
		Console.WriteLine("[analytics] started");
	}

	public static void LogEvent(string eventName, string value)
	{
		Console.WriteLine("[analytics] " + eventName + ": " + value);
	}
}
