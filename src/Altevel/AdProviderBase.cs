/*
 * Gives each ad network provider a common MonoBehaviour base. It supplies the IAdProvider events,
 * a priority that AdManager sorts by, the abstract HasAd, CacheAd and ShowAd contract, and shared
 * logging and error helpers. Subclasses raise events through the protected On* methods, which
 * reach the handlers AdManager subscribed in its Awake.
 */
using System;
using UnityEngine;

namespace Altevel
{
	public abstract class AdProviderBase : MonoBehaviour, IAdProvider
	{
		#region Native Events

		public event Action<IAdProvider, TypeOfAd> AdBegan;
		public event Action<IAdProvider, TypeOfAd> AdEnded;
		public event Action<IAdProvider, int, string> RewardedCompleted;

		#endregion

		#region Serializable Public Fields

		public bool IsDebugMode;
		public bool IsLogEnabled;
		/// <summary>
		/// Higher values come first in AdManager's provider list and so are tried first.
		/// </summary>
		public int Priority;

		#endregion

		#region Native Properties

		public abstract TypeOfAdNetwork AdNetwork { get; }

		#endregion

		#region Public Methods

		public abstract bool HasAd( TypeOfAd adType );

		public abstract void CacheAd( TypeOfAd adType );

		public abstract bool ShowAd( TypeOfAd adType );

		#endregion

		#region Native Methods

		/// <summary>
		/// Requests interstitial, then rewarded; AdManager calls this from Start for each provider
		/// it kept.
		/// </summary>
		public void CacheAllAd()
		{
			CacheAd(TypeOfAd.Interstitial);
			CacheAd(TypeOfAd.Rewarded);
		}

		public int GetPriority()
		{ return Priority; }

		public void SetPriority( int value )
		{ Priority = value; }

		#endregion

		#region Logging

		protected void Log(string message )
		{
			if (!IsLogEnabled)
			{
				return;
			}

			// The "T" format gives the current culture's long time pattern.
			Logger.Log( DateTime.Now.ToString("T") + "  " + message );
		}

		protected void Log( string message, params object[] args )
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Logger.Log( DateTime.Now.ToString("T") + "  " + message, args );
		}

		/// <summary>
		/// Each Log* helper returns early when logging is off, before any format arguments are
		/// built.
		/// </summary>
		protected void LogCacheAdResult(TypeOfAd adType)
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Log("'{0}' prerform CacheAd typeof '{1}'.", this, adType);
		}

		protected void LogHasAdResult(TypeOfAd adType, bool result)
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Log("'{0}' prerform HasAd typeof '{1}'. Result: '{2}'", this, adType, result);
		}

		protected void LogShowAdBegin(TypeOfAd adType)
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Log("'{0}' ShowAd typeof '{1}'. Begin", this, adType);
		}

		protected void LogShowAdAbort(TypeOfAd adType)
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Log("'{0}' ShowAd typeof '{1}'. Abort", this, adType);
		}

		protected void LogShowAdEnded(TypeOfAd adType, bool result)
		{
			if (!IsLogEnabled)
			{
				return;
			}

			Log("'{0}' ShowAd typeof '{1}'. Ended. Result: '{2}'", this, adType, result);
		}

		#endregion

		#region Errors Handling 

		protected void HandleHasAdNotImplemented(TypeOfAd adType)
		{ Logger.LogError("'{0}' HasAd typeof '{1}' Not Implemented", this, adType); }

		protected void HandleCacheAdNotImplemented(TypeOfAd adType)
		{ Logger.LogError("'{0}' CacheAd typeof '{1}' Not Implemented", this, adType); }

		protected void HandleShowAdNotImplemented(TypeOfAd adType)
		{ Logger.LogError("'{0}' ShowAd typeof '{1}' Not Implemented", this, adType); }

		/// <summary>
		/// Reports that the network's SDK define is missing, naming the AdNetwork and the expected
		/// define; the stub providers call this from every override.
		/// </summary>
		protected void HandleNetworkNotDefined(string define)
		{ Logger.LogError("'{0}'no DEFINE for Network '{1}'. Define: {2}", this, AdNetwork, define); }

		#endregion

		#region Events Handling 

		/// <summary>
		/// Subclasses pass themselves as sender; AdManager reads sender.AdNetwork for its logs, so
		/// a null sender would fail there.
		/// </summary>
		protected virtual void OnAdBegan(IAdProvider sender, TypeOfAd adType)
		{
			if (AdBegan != null)
			{ AdBegan(sender, adType); }
		}

		protected virtual void OnAdEnded(IAdProvider sender, TypeOfAd adType)
		{
			if (AdEnded != null)
			{ AdEnded(sender, adType); }
		}

		protected virtual void OnRewardedCompleted(IAdProvider sender,int reward,string rewardInfo )
		{
			if (RewardedCompleted != null)
			{ RewardedCompleted(sender, reward, rewardInfo); }
		}
		
		#endregion

		/// <summary>
		/// Explicit interface implementation exposing the component's GameObject.
		/// </summary>
		GameObject IAdProvider.gameObject { get { return gameObject; } }
	}
}
