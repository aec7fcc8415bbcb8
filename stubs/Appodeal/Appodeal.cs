// Stand-in for the Appodeal ads plugin: a plain ad network on this machine. A cache call loads an ad of the
// asked types; a shown ad is reported shown at once and closed (a rewarded video finished first) after
// AdSeconds of real time, through the listeners; banners show and hide. Each ad shown and closed is logged.
using System.Collections;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener
	{
		void onBannerLoaded();
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoClosed();
		void onRewardedVideoFinished(int amount, string name);
	}
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public static class Appodeal
	{
		public const int SKIPPABLE_VIDEO = 2;
		public const int INTERSTITIAL = 3;
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int BANNER_TOP = 16;
		public const int BANNER_CENTER = 32;
		public const int REWARDED_VIDEO = 128;

		private const int Banners = BANNER | BANNER_BOTTOM | BANNER_TOP | BANNER_CENTER;

		/// <summary>How long a shown ad stays on the screen, in seconds of real time.</summary>
		private const float AdSeconds = 1f;

		private static int loaded;
		private static IBannerAdListener bannerListener;
		private static IInterstitialAdListener interstitialListener;
		private static IRewardedVideoAdListener rewardedListener;

		public static void initialize(string appKey, int adTypes)
		{
		}

		public static void disableNetwork(string network)
		{
		}

		public static void confirm(int adTypes)
		{
		}

		public static void setTesting(bool test)
		{
		}

		public static void setLogging(bool logging)
		{
		}

		public static void setBannerCallbacks(IBannerAdListener listener)
		{
			bannerListener = listener;
		}

		public static void setInterstitialCallbacks(IInterstitialAdListener listener)
		{
			interstitialListener = listener;
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
		{
			rewardedListener = listener;
		}

		public static bool isLoaded(int adTypes)
		{
			return (loaded & adTypes) == adTypes;
		}

		public static void cache(int adTypes)
		{
			loaded |= adTypes;
			if ((adTypes & INTERSTITIAL) != 0 && interstitialListener != null) interstitialListener.onInterstitialLoaded();
			if ((adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null) rewardedListener.onRewardedVideoLoaded();
		}

		public static bool show(int adTypes)
		{
			if ((adTypes & Banners) != 0)
			{
				Debug.Log("ad shown: banner");
				if (bannerListener != null) bannerListener.onBannerShown();
				return true;
			}
			if (!isLoaded(adTypes))
			{
				return false;
			}
			loaded &= ~adTypes;
			bool rewarded = adTypes == REWARDED_VIDEO;
			Debug.Log(rewarded ? "ad shown: rewarded video" : "ad shown: interstitial");
			if (rewarded && rewardedListener != null) rewardedListener.onRewardedVideoShown();
			if (!rewarded && interstitialListener != null) interstitialListener.onInterstitialShown();
			var screen = new GameObject("Appodeal").AddComponent<AdScreen>();
			Object.DontDestroyOnLoad(screen.gameObject);
			screen.StartCoroutine(screen.Close(rewarded));
			return true;
		}

		public static void hide(int adTypes)
		{
			Debug.Log("ad closed: banner");
		}

		/// <summary>The ad on the screen until it closes.</summary>
		private class AdScreen : MonoBehaviour
		{
			public IEnumerator Close(bool rewarded)
			{
				yield return new WaitForSecondsRealtime(AdSeconds);
				Debug.Log(rewarded ? "ad closed: rewarded video" : "ad closed: interstitial");
				if (rewarded && rewardedListener != null)
				{
					rewardedListener.onRewardedVideoFinished(1, "reward");
					rewardedListener.onRewardedVideoClosed();
				}
				if (!rewarded && interstitialListener != null) interstitialListener.onInterstitialClosed();
				Destroy(gameObject);
			}
		}
	}
}
