/*
 * Declares an AdColony provider that stores per-platform app key and zone id strings in the
 * inspector but has no working ad calls. Every query, cache or show request logs a missing-define
 * error through the base class and reports no ad.
 */
using UnityEngine;

namespace Altevel
{
#pragma warning disable 0067
	public class AdColonyAdProvider : AdProviderBase, IAdProvider
	{
		
		#region Serialize Fields

		[TextArea(1, 1)]
		[Header("Android")]
		public string AppKeyAndroid = string.Empty;
		[TextArea(1, 1)]
		public string InterstitialZoneIdAndroid = string.Empty;
		[TextArea(1, 1)]
		public string RewardedZoneIdAndroid = string.Empty;

		[Header("iOS")]
		[TextArea(1, 1)]
		public string AppKeyIOs = string.Empty;
		[TextArea(1, 1)]
		public string InterstitialZoneIdIOS = string.Empty;
		[TextArea(1, 1)]
		public string RewardedZoneIdIOS = string.Empty;

		#endregion

		#region Native Fields

		public override TypeOfAdNetwork AdNetwork { get { return TypeOfAdNetwork.AdColony; } }

		#endregion

		#region Private Fields

		/// <summary>
		/// All three accessors return the Android fields whatever the platform.
		/// </summary>
		public string InterstitialZoneId { get { return InterstitialZoneIdAndroid; } }
		public string RewardedZoneId { get { return RewardedZoneIdAndroid; } }
		public string AppKey { get { return AppKeyAndroid; } }

		#endregion

		#region Override Methods

		/// <summary>
		/// Always false, so AdManager's HasAd and ShowAd pass over this provider.
		/// </summary>
		public override bool HasAd( TypeOfAd adType )
		{
			HandleNetworkNotDefined("ADCOLONY");
			return false;
		}

		public override void CacheAd( TypeOfAd adType )
		{
			HandleNetworkNotDefined("ADCOLONY");
		}

		public override bool ShowAd( TypeOfAd adType )
		{
			HandleNetworkNotDefined("ADCOLONY");
			return false;
		}
		
		#endregion

	}
}
