// Stand-in for the Appodeal ads plugin: no network here, so no ad is ever loaded and show answers false.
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
		public const int NONE = 0;
		public const int SKIPPABLE_VIDEO = 2;
		public const int INTERSTITIAL = 3;
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int BANNER_TOP = 16;
		public const int BANNER_CENTER = 32;
		public const int REWARDED_VIDEO = 128;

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
		}

		public static void setInterstitialCallbacks(IInterstitialAdListener listener)
		{
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
		{
		}

		public static bool isLoaded(int adTypes)
		{
			return false;
		}

		public static void cache(int adTypes)
		{
		}

		public static bool show(int adTypes)
		{
			return false;
		}

		public static void hide(int adTypes)
		{
		}
	}
}
