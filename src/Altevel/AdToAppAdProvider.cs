/*
 * Declares an AdToApp provider with per-platform app ids. Its ad methods are stubs that log a
 * missing-define error and report no ad, and of its SDK listener methods only the rewarded one
 * forwards anything.
 */
using System.Globalization;
using UnityEngine;

namespace Altevel
{
#pragma warning disable 0067
	public class AdToAppAdProvider : AdProviderBase, IAdProvider
	{

		#region Serialize Fields

		[TextArea(1, 2)]
		public string AppIdAndroid = string.Empty;
		[TextArea(1, 2)]
		public string AppIdIOS = string.Empty;

		#endregion

		#region Native Fields

		public override TypeOfAdNetwork AdNetwork { get { return TypeOfAdNetwork.AdToApp; } }

		#endregion

		#region Unity AdToApp Override Methods

		void Awake()
		{
		}

		#endregion

		#region Override Methods

		/// <summary>
		/// Always false, so AdManager never picks this provider to show or report an ad.
		/// </summary>
		public override bool HasAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("ADTOAPP");
			return false;
		}

		public override void CacheAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("ADTOAPP");
		}

		public override bool ShowAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("ADTOAPP");
			return false;
		}

		#endregion
		
		#region Adtoapp Listeners 

		/// <summary>
		/// currencyValue is parsed with Currency styles under invariant culture, so "1,000" yields
		/// 1000. A failed parse leaves result at 0, and the reward is still forwarded with 0.
		/// </summary>
		private void SdkDelegate_OnRewardedCompleted(string adProvider, string currencyName, string currencyValue)
		{
			int result;
			int.TryParse(currencyValue, NumberStyles.Currency, CultureInfo.InvariantCulture, out result);
			OnRewardedCompleted(this, result, currencyName);
		}

		private void SdkDelegate_OnFirstInterstitialLoad(string adType, string adProvider)
		{
		}

		private void SdkDelegate_OnInterstitialClicked(string adType, string adProvider)
		{

		}

		private void SdkDelegate_OnInterstitialFailedToAppear(string adType, string adProvider)
		{
		}

		private void SdkDelegate_OnInterstitialClosed(string adType, string adProvider)
		{
		}

		private void SdkDelegate_OnInterstitialStarted(string adType, string adProvider)
		{
		}
		#endregion
	}
}
