using System;
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace Altevel
{
	/// <summary>This class is intended to be used with the AdManager class.
	/// This class manages Appodeal Ads.
	/// This class sends callbacks to AdManager.</summary>
	public class AppodealAdProvider : AdProviderBase, IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener, IBannerProvider
	{
		private DateTime lastCheckTime;

		private IEnumerator adCheckRoutine;

		[TextArea(1, 2)]
		public string AppKeyAndroid = string.Empty;

		[TextArea(1, 2)]
		public string AppKeyIOS = string.Empty;

		[Tooltip("Available parameters: \r\n" +
		                 "amazon_ads, \r\n" +
		                 "applovin, \r\n" +
		                 "chartboost, \r\n" +
		                 "mopub, \r\n" +
		                 "unity_ads, \r\n" +
		                 "mailru, \r\n" +
		                 "facebook, \r\n" +
		                 "adcolony, \r\n" +
		                 "vungle, \r\n" +
		                 "liverail, \r\n" +
		                 "yandex, \r\n" +
		                 "startapp, \r\n" +
		                 "inmobi, \r\n" +
		                 "avocarrot, \r\n" +
		                 "flurry, \r\n" +
		                 "pubnative.")]
		public List<string> DiasbledNetworks = new List<string>();

		private double checkAdPeriod = 10;

		public override TypeOfAdNetwork AdNetwork
		{
			get { return TypeOfAdNetwork.Appodeal; }
		}

		#region Unity lifecycle

		private void Awake()
		{
			int adTypes = Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.BANNER_BOTTOM | Appodeal.BANNER_TOP | Appodeal.BANNER_CENTER | Appodeal.REWARDED_VIDEO;

			foreach (string diasbledNetwork in this.DiasbledNetworks)
			{
				Appodeal.disableNetwork(diasbledNetwork);
			}

			Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);

#if UNITY_IOS || UNITY_ANDROID
			Appodeal.initialize(this.AppKeyAndroid, adTypes);
#endif

			Appodeal.setTesting(this.IsDebugMode);
			Appodeal.setLogging(this.IsLogEnabled);

			Appodeal.setBannerCallbacks(this);
			Appodeal.setInterstitialCallbacks(this);
			Appodeal.setRewardedVideoCallbacks(this);
		}

		#endregion

		#region Unity lifecycle

		private void OnEnable()
		{
			this.adCheckRoutine = this.AdCheckCoroutine();
			this.StartCoroutine(this.adCheckRoutine);
		}

		private void OnDisable()
		{
			if (this.adCheckRoutine != null)
			{
				this.StopCoroutine(this.adCheckRoutine);
				this.adCheckRoutine = null;
			}
		}

		#endregion

		#region Helpers

		private IEnumerator AdCheckCoroutine()
		{
			while (true)
			{
				double dt = (DateTime.Now - this.lastCheckTime).TotalSeconds;

				if (dt > this.checkAdPeriod)
				{
					this.lastCheckTime = DateTime.Now;

					if (!this.HasAd(TypeOfAd.Interstitial))
					{
						this.CacheAd(TypeOfAd.Interstitial);
					}

					if (!this.HasAd(TypeOfAd.Rewarded))
					{
						this.CacheAd(TypeOfAd.Rewarded);
					}
				}

				yield return null;
			}
		}

		public override bool HasAd(TypeOfAd adType)
		{
			int adTypeInt = ToAppodealIntHash(adType);

			if (adTypeInt == -1)
			{
				this.HandleHasAdNotImplemented(adType);
				return false;
			}

			return Appodeal.isLoaded(adTypeInt);
		}

		public override void CacheAd(TypeOfAd adType)
		{
			int adTypeInt = ToAppodealIntHash(adType);

			if (adTypeInt == -1)
			{
				this.HandleHasAdNotImplemented(adType);
				return;
			}

			Appodeal.cache(adTypeInt);
		}

		public override bool ShowAd(TypeOfAd adType)
		{
			LogShowAdBegin(adType);

			int adTypeInt = ToAppodealIntHash(adType);

			if (adTypeInt == -1)
			{
				this.HandleHasAdNotImplemented(adType);
				return false;
			}

			bool hasAd = this.HasAd(adType);

			if (!hasAd)
			{
				this.CacheAd(adType);

				LogShowAdAbort(adType);
				return false;
			}

			bool shown = Appodeal.show(adTypeInt);

			// A rewarded video reports its start from onRewardedVideoShown.
			if (shown && adType != TypeOfAd.Rewarded)
			{
				this.OnAdBegan(this, adType);
			}

			LogShowAdEnded(adType, shown);

			this.CacheAd(adType);

			return shown;
		}

		#endregion

		#region Banners

		public void onBannerLoaded()
		{

		}

		public void onBannerFailedToLoad()
		{

		}

		public void onBannerShown()
		{

		}

		public void onBannerClicked()
		{

		}

		#endregion

		#region Interstitials

		public void onInterstitialLoaded()
		{

		}

		public void onInterstitialFailedToLoad()
		{

		}

		public void onInterstitialShown()
		{

		}

		public void onInterstitialClosed()
		{
			this.OnAdEnded(this, TypeOfAd.Interstitial);
		}

		public void onInterstitialClicked()
		{

		}

		public void onVideoLoaded()
		{

		}

		public void onVideoFailedToLoad()
		{

		}

		public void onVideoShown()
		{

		}

		public void onVideoClosed()
		{
			this.OnAdEnded(this, TypeOfAd.Interstitial);
		}

		public void onVideoFinished()
		{

		}

		#endregion

		#region Rewarded

		public void onRewardedVideoLoaded()
		{

		}

		public void onRewardedVideoFailedToLoad()
		{

		}

		public void onRewardedVideoShown()
		{
			this.OnAdBegan(this, TypeOfAd.Rewarded);
		}

		public void onRewardedVideoClosed()
		{
			this.OnAdEnded(this, TypeOfAd.Rewarded);
		}

		public void onRewardedVideoFinished(int amount, string rewardInfo)
		{
			this.OnRewardedCompleted(this, amount, rewardInfo);
		}

		#endregion

		#region Mappings
		
		// See more at https://wiki.appodeal.com/display/UN/04.-+Unity+Plugin+customisation
		
		private static int ToAppodealIntHash(TypeOfAd adType)
		{
			switch (adType)
			{
				case TypeOfAd.Interstitial:
					return Appodeal.INTERSTITIAL;
				case TypeOfAd.Rewarded:
					return Appodeal.REWARDED_VIDEO;
				default:
					Logger.LogError("'AppodealAdProvider' ToAppodealIntHash can't convert AdType '{0}'", adType);
					return -1;
			}
		}

		#endregion

		#region IBannerProvider

		public void ShowBanner(TypeOfBannerPosition position)
		{
			int hash;
			switch (position)
			{
				case TypeOfBannerPosition.Top:
					hash = Appodeal.BANNER_TOP;
					break;
				case TypeOfBannerPosition.Center:
	                hash = Appodeal.BANNER_CENTER;
					break;
				case TypeOfBannerPosition.Bottom:
					hash = Appodeal.BANNER_BOTTOM;
					break;
				default:
					hash = Appodeal.BANNER;
					break;
			}
			Appodeal.show(hash);
		}

		public void HideBanner()
		{
			Appodeal.hide(Appodeal.BANNER);
		}

		#endregion
	}
}
