// Stand-ins for the ad networks (Unity Ads, Heyzap, AppLovin, AdMob): no network is reached, so
// no ad is ever ready or available; each call prints a line naming itself and its arguments.
using System;

static class AdCall
{
	public static void Print(string call, params object[] args)
	{
		Console.WriteLine(call + "(" + string.Join(", ", args) + ")");
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId)
		{
			AdCall.Print("Advertisement.Initialize", gameId);
		}

		public static bool IsReady()
		{
			AdCall.Print("Advertisement.IsReady");
			return false;
		}

		public static void Show()
		{
			AdCall.Print("Advertisement.Show");
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options)
		{
			AdCall.Print("HeyzapAds.Start", publisherId, options);
		}
	}

	public static class HZInterstitialAd
	{
		public static void Fetch()
		{
			AdCall.Print("HZInterstitialAd.Fetch");
		}

		public static bool IsAvailable()
		{
			AdCall.Print("HZInterstitialAd.IsAvailable");
			return false;
		}

		public static void Show()
		{
			AdCall.Print("HZInterstitialAd.Show");
		}
	}
}

public static class AppLovin
{
	public static void SetSdkKey(string sdkKey)
	{
		AdCall.Print("AppLovin.SetSdkKey", sdkKey);
	}

	public static void InitializeSdk()
	{
		AdCall.Print("AppLovin.InitializeSdk");
	}

	public static void PreloadInterstitial()
	{
		AdCall.Print("AppLovin.PreloadInterstitial");
	}

	public static bool IsPreloadedInterstitialVideo()
	{
		AdCall.Print("AppLovin.IsPreloadedInterstitialVideo");
		return false;
	}

	public static void ShowInterstitial()
	{
		AdCall.Print("AppLovin.ShowInterstitial");
	}
}

namespace admob
{
	public enum AdSize { Banner, MediumRectangle }

	public enum AdPosition { TOP_LEFT, BOTTOM_LEFT }

	public class Admob
	{
		static Admob instance = new Admob();

		public static Admob Instance()
		{
			return instance;
		}

		public void initAdmob(string bannerId, string interstitialId)
		{
			AdCall.Print("Admob.initAdmob", bannerId, interstitialId);
		}

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
			AdCall.Print("Admob.showBannerRelative", size, position, marginY, instanceName);
		}

		public void removeBanner(string instanceName)
		{
			AdCall.Print("Admob.removeBanner", instanceName);
		}

		public void removeNativeBanner(string instanceName)
		{
			AdCall.Print("Admob.removeNativeBanner", instanceName);
		}

		public bool isInterstitialReady()
		{
			AdCall.Print("Admob.isInterstitialReady");
			return false;
		}

		public void showInterstitial()
		{
			AdCall.Print("Admob.showInterstitial");
		}

		public void loadInterstitial()
		{
			AdCall.Print("Admob.loadInterstitial");
		}
	}
}
