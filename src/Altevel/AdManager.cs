/*
 * Routes game ad requests to a prioritized set of child provider components and brings their
 * callbacks back onto the Unity main thread. Awake builds a tag-to-settings lookup for rate
 * limiting and ORs the configured network list into one flag mask. It then keeps only the child
 * providers whose network is in that mask, sorts them by descending priority and subscribes to
 * their events. ShowAd checks the tag's cooldown, tries preferred networks in list order, then
 * falls back to all providers, shuffled if enabled. Provider events raised off the main thread are
 * queued under a lock and replayed each frame by a coroutine that runs while the component is
 * enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;
using Action = System.Action;


namespace Altevel
{
#pragma warning disable 0067
	[SingletonPrefab("[Resource]AdManager")]
	public class AdManager : Singleton<AdManager>
	{
		#region Serializable

		/// <summary>
		/// Per-tag cooldown: a show is allowed only when more than Period unscaled seconds have
		/// passed since the last registered show. lastShowTime starts at 0, so with Period 360 the
		/// first request passes only after 360 s of app time.
		/// </summary>
		[Serializable]
		public class AdShowSettings
		{
			public string Tag = string.Empty;
			public float Period = 360f;

			/// <summary>
			/// When set, the first IsRelaxed call returns false once and marks the skip as used,
			/// whatever the elapsed time.
			/// </summary>
			public bool SkipFirstRequest;
			bool isFirstRequestSkipped;

			private float lastShowTime;

			public float GetLastShowTime() { return lastShowTime; }

			public void RegisterShow()
			{ lastShowTime = Time.unscaledTime; }

			/// <summary>
			/// This check has a side effect: it uses up the skipped first request, so calling
			/// AdManager.IsRelaxed before ShowAd spends that skip.
			/// </summary>
			public bool IsRelaxed()
			{
				if(SkipFirstRequest && !isFirstRequestSkipped)
				{
					isFirstRequestSkipped = true;
					return false;
				}

				var timeNow = Time.unscaledTime;
				var delta = timeNow - lastShowTime;
				return delta > Period;
			}
		}

		#endregion

		#region Native Events

		public event Action<IAdProvider, TypeOfAd> AdBegan;
		public event Action<IAdProvider, TypeOfAd> AdEnded;
		public event Action<IAdProvider, int, string> RewardedCompleted;

		#endregion

		#region Public Fields

		public bool IsLogEnabled;

		#endregion

		#region Public Settings 

		public bool IsNetworkShuffleEnabled = true;

		public List<TypeOfAdNetwork> AdNetworksList = new List<TypeOfAdNetwork>();

		/// <summary>
		/// The default entry has an empty Tag, which matches ShowAd's default adTag, so untagged
		/// calls such as ShowInterstitial are rate-limited by it.
		/// </summary>
		public List<AdShowSettings> AdSettings = new List<AdShowSettings>
		{
			new AdShowSettings{ Period = 360f },
		};

		#endregion

		#region Read Only 

		/// <summary>
		/// Managed thread id captured in Awake; isMonoThread compares against it to decide whether
		/// provider callbacks may run directly.
		/// </summary>
		int monoThreadId;

		TypeOfAdNetwork adNetworks = TypeOfAdNetwork.UnityAds;

		Dictionary<string, AdShowSettings> hashedTimings
			= new Dictionary<string, AdShowSettings>();

		IBannerProvider lastBannerProvider;

		readonly List<IAdProvider> providers
			= new List<IAdProvider>();

		readonly object sync = new object();
		/// <summary>
		/// Holds callbacks raised on other threads; it is guarded by sync and drained by
		/// EventPoolCoroutine.
		/// </summary>
		readonly List<Action> syncQueue = new List<Action>();
		bool isMonoThread { get { return Thread.CurrentThread.ManagedThreadId == monoThreadId; } }

		#endregion

		#region Mono 

		protected override void Awake()
		{
			base.Awake();

			hashedTimings.Clear();
			// Dictionary.Add throws on a duplicate Tag, so each AdSettings entry needs a distinct
			// tag.
			foreach(var item in AdSettings)
			{
				hashedTimings.Add(item.Tag, item);
			}

			monoThreadId = Thread.CurrentThread.ManagedThreadId;

			//	Create AdNetwork big enum
			adNetworks = TypeOfAdNetwork.None;
			// Flags combine, for example UnityAds and AdColony in the list yield a mask with both
			// bits; an empty list leaves the mask at None.
			foreach(var item in AdNetworksList)
			{
				adNetworks |= item;
			}

			providers.Clear();
			//Subscribe 
			var providerComponents
				= GetComponentsInChildren<IAdProvider>()
					.OrderByDescending(i => i.GetPriority());

			foreach(var provider in providerComponents)
			{
				// A provider whose network flag is not contained in the mask is neither kept nor
				// subscribed.
				if(!adNetworks.HasFlag(provider.AdNetwork))
				{
					continue;
				}

				providers.Add(provider);
				provider.AdBegan += OnAdBeganNotSync;
				provider.AdEnded += OnAdEndedNotSync;
				provider.RewardedCompleted += OnRewardedCompletedNotSync;
			}

			if(providers.Count == 0)
			{
				Logger.LogError("{0} can't find AdProviders with AdNetworks typeof {1}", this, adNetworks);
			}
		}

		/// <summary>
		/// Passes on only error and exception log entries, joining message and stack trace with a
		/// separator.
		/// </summary>
		private void Handler(string condition, string stackTrace, LogType type)
		{
			if(type == LogType.Exception || type == LogType.Error)
			{
				Logger.LogError(condition + "!@#" + stackTrace);
			}
		}

		/// <summary>
		/// Start runs after this object's Awake, so providers is already filled; each kept provider
		/// caches interstitial and rewarded ads.
		/// </summary>
		protected virtual void Start()
		{
			foreach(var provider in providers)
			{
				provider.CacheAllAd();
			}
		}

		protected virtual void OnEnable()
		{
			// Started by name so that OnDisable can stop it with the same string; while disabled,
			// queued callbacks wait.
			StartCoroutine("EventPoolCoroutine");
		}

		protected virtual void OnDisable()
		{
			StopCoroutine("EventPoolCoroutine");
		}

		/// <summary>
		/// Drains the queue once per frame on the main thread. Callbacks run while the lock is
		/// held, so a provider raising an event from another thread during the drain blocks until
		/// it ends.
		/// </summary>
		IEnumerator EventPoolCoroutine()
		{
			while(true)
			{
				lock(sync)
				{
					foreach(var item in syncQueue)
					{
						item();
					}
					syncQueue.Clear();
				}
				yield return null;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			foreach(var provider in providers)
			{
				provider.AdBegan -= OnAdBeganNotSync;
				provider.AdEnded -= OnAdEndedNotSync;
				provider.RewardedCompleted -= OnRewardedCompletedNotSync;
			}
		}

		#endregion

		#region Native Behaviour Methods

		/// <summary>
		/// Shows the ad. Behaviour: Iterate AdManager AdProviders and ShowAd if HasAd provider boolean data type field valeu is true;
		/// </summary>
		/// <param name="adType">Ad type.</param>
		/// <param name="prefferedNetworks">Shuffles providers array and iterate it to find suitable incoming network types.</param>
		public virtual bool ShowAd(TypeOfAd adType, TypeOfAdNetwork prefferedNetworks = TypeOfAdNetwork.Any, string adTag = "")
		{
			// adTiming stays null for a tag without settings; such tags are never rate-limited and
			// RegisterShow is skipped.
			AdShowSettings adTiming;
			if(hashedTimings.TryGetValue(adTag, out adTiming))
			{
				if(!adTiming.IsRelaxed())
				{
					return false;
				}
			}

			// Only logs: the loops below then find nothing and the method returns false.
			if(providers.Count == 0)
			{
				Logger.LogError("{0} can't find AdProviders with AdNetworks typeof {1}", this, adNetworks);
			}

			var TypeResult = TypeOfAdNetwork.None;
			var result = false;

			// Passing Any skips this pass; otherwise only providers whose network is in the
			// preferred mask are tried, stopping at the first that shows.
			if(prefferedNetworks != TypeOfAdNetwork.Any)
			{
				foreach(var provider in providers)
				{
					if(!prefferedNetworks.HasFlag(provider.AdNetwork))
					{
						continue;
					}

					// result is still false whenever this line runs, so the |= acts as a plain
					// assignment.
					result |= provider.ShowAd(adType);

					if(!result)
					{
						continue;
					}

					TypeResult = provider.AdNetwork;
					break;
				}
			}

			// The fallback pass covers all providers, so a preferred provider that already failed
			// is asked again.
			if(!result)
			{
				if(IsNetworkShuffleEnabled)
				{
					Shuffle(providers);
				}

				foreach(var provider in providers)
				{
					result |= provider.ShowAd(adType);

					if(!result)
					{
						continue;
					}

					TypeResult = provider.AdNetwork;
					break;
				}
			}

			Log("'AdManager' ShowAd({0},{1},{2}). Result: {3}", adType, TypeResult, adTag, result);

			// Only a successful show restarts the cooldown.
			if(result && adTiming != null)
			{
				adTiming.RegisterShow();
			}

			return result;
		}

		public bool ShowInterstitial()
		{ return ShowAd(TypeOfAd.Interstitial); }

		public bool ShowRewarded()
		{ return ShowAd(TypeOfAd.Rewarded); }

		/// <summary>
		/// Hides any current banner, then shows on the first provider implementing IBannerProvider,
		/// ignoring network masks; with no such provider lastBannerProvider stays null.
		/// </summary>
		public void ShowBanner(TypeOfBannerPosition position)
		{
			if(lastBannerProvider != null)
			{
				lastBannerProvider.HideBanner();
				lastBannerProvider = null;
			}

			foreach(var provider in providers)
			{
				var bannerProvider = provider as IBannerProvider;
				if(bannerProvider == null)
				{
					continue;
				}

				bannerProvider.ShowBanner(position);

				lastBannerProvider = bannerProvider;
				break;
			}
		}

		/// <summary>
		/// Unknown tags are always relaxed; known tags go through AdShowSettings.IsRelaxed and may
		/// use up the skipped first request.
		/// </summary>
		public bool IsRelaxed(string adTag)
		{
			AdShowSettings adTiming;
			if(hashedTimings.TryGetValue(adTag, out adTiming))
			{
				return adTiming.IsRelaxed();
			}

			return true;
		}

		public void HideBanner()
		{
			if(lastBannerProvider == null)
			{
				return;
			}

			lastBannerProvider.HideBanner();
			lastBannerProvider = null;
		}

		/// <summary>
		/// Checks if exists at least one Ad of the type of <paramref name="adType"/> true 
		/// with TypeOfAdNetwork that AdManager uses. In under the hood iterate AdProviders and uses HasAd on it.
		/// </summary>
		/// <param name="adType">Ad type.</param>
		public bool HasAd(TypeOfAd adType)
		{ return HasAd(adType, adNetworks); }

		/// <summary>
		/// Does not stop at the first hit: every matching provider's HasAd is called and the
		/// results are ORed.
		/// </summary>
		public bool HasAd(TypeOfAd adType, TypeOfAdNetwork adNetwork)
		{
			var result = false;
			for(var i = 0; i < providers.Count; i++)
			{
				var provider = providers[i];
				if(!adNetwork.HasFlag(provider.AdNetwork))
				{
					continue;
				}

				result |= provider.HasAd(adType);
			}

			return result;
		}

		/// <summary>
		/// Registers ad cache request for all provider with TypeOfAdNetwork that AdManager uses. 
		/// In under the hood iterate AdProviders and uses CacheAd on it.
		/// </summary>
		/// <param name="adType">Ad type.</param>
		public void CacheAd(TypeOfAd adType)
		{ CacheAd(adType, adNetworks); }

		public void CacheAd(TypeOfAd adType, TypeOfAdNetwork adNetwork)
		{
			for(var i = 0; i < providers.Count; i++)
			{
				var provider = providers[i];
				if(!adNetwork.HasFlag(provider.AdNetwork))
				{
					continue;
				}

				provider.CacheAd(adType);
			}
		}

		#endregion

		#region Logging

		private void Log(string message)
		{
			if(!IsLogEnabled)
			{
				return;
			}

			Logger.Log(DateTime.Now.ToShortTimeString() + " " + message);
		}

		private void Log(string message, params object[] args)
		{
			if(!IsLogEnabled)
			{
				return;
			}

			Logger.Log(DateTime.Now.ToShortTimeString() + " " + message, args);
		}

		#endregion

		#region Events Handling 

		/// <summary>
		/// Runs on whichever thread the provider raised the event from; off the main thread the
		/// call is queued with its captured arguments and runs on a later frame.
		/// </summary>
		private void OnAdBeganNotSync(IAdProvider sender, TypeOfAd adType)
		{
			if(isMonoThread)
			{
				OnAdBegan(sender, adType);
			}
			else
			{
				Logger.Log("OnAdBeganNotSync");
				lock(sync)
				{
					syncQueue.Add(delegate
					{
						OnAdBegan(sender, adType);
					});
				}
			}
		}

		private void OnAdEndedNotSync(IAdProvider sender, TypeOfAd adType)
		{
			if(isMonoThread)
			{
				OnAdEnded(sender, adType);
			}
			else
			{
				Logger.Log("OnAdEndedNotSync");
				lock(sync)
				{
					syncQueue.Add(delegate
					{
						OnAdEnded(sender, adType);
					});
				}
			}
		}

		private void OnRewardedCompletedNotSync(IAdProvider sender, int reward, string rewardInfo)
		{
			if(isMonoThread)
			{
				OnRewardedCompleted(sender, reward, rewardInfo);
			}
			else
			{
				Logger.Log("OnRewardedCompletedNotSync");
				lock(sync)
				{
					syncQueue.Add(delegate
					{
						OnRewardedCompleted(sender, reward, rewardInfo);
					});
				}
			}
		}

		protected virtual void OnAdBegan(IAdProvider sender, TypeOfAd adType)
		{
			Log("'AdManager' OnAdBegan({0}, {1})", sender.AdNetwork, adType);

			if(AdBegan != null)
			{
				AdBegan(sender, adType);
			}
		}

		protected virtual void OnAdEnded(IAdProvider sender, TypeOfAd adType)
		{
			Log("'AdManager' OnAdEnded({0}, {1})", sender.AdNetwork, adType);

			if(AdEnded != null)
			{
				AdEnded(sender, adType);
			}
		}

		protected virtual void OnRewardedCompleted(IAdProvider sender, int reward, string rewardInfo)
		{
			Log("'AdManager' OnRewardedCompleted({0}, {1}, {2})", sender.AdNetwork, reward, rewardInfo);

			if(RewardedCompleted != null)
			{
				RewardedCompleted(sender, reward, rewardInfo);
			}
		}

		#endregion

		#region Utils

		/// <summary>
		/// Fisher-Yates shuffle: integer Random.Range excludes its max, so r lies in [i, n-1]. With
		/// 3 items, i=0 picks from 0..2 and i=2 swaps with itself.
		/// </summary>
		static void Shuffle<T>(IList<T> array)
		{
			int n = array.Count;
			for(int i = 0; i < n; i++)
			{
				int r = UnityEngine.Random.Range(i, n);
				T t = array[r];
				array[r] = array[i];
				array[i] = t;
			}
		}

		#endregion

	}
}
