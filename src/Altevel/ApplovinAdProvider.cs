/*
 * Declares an AppLovin provider whose HasAd, CacheAd and ShowAd only log a missing-define error.
 * HasAd and ShowAd always return false.
 */
using UnityEngine;

namespace Altevel
{
#pragma warning disable 0067

	[HelpURL( "https://applovin.com/integration#unity3dIntegration" )]
	public class ApplovinAdProvider : AdProviderBase, IAdProvider
	{
		#region Constants

		[Tooltip( "Update the AndroidManifest.xml file in the Android folder to include your SDK key. Put your key in the applovin.sdk.key entry where it says YOUR_SDK_KEY. Also, you will need to replace instances of YOUR_PACKAGE_NAME to the package name of your application. Your SDK key is: YOUR_APPLOVIN_SDK_KEY" )]
		const string SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";

		#endregion

		#region Native Fields

		public override TypeOfAdNetwork AdNetwork { get { return TypeOfAdNetwork.Applovin; } }

		#endregion

		#region Private Fields

		bool isHasInterstitial;
		bool isHasRewarded;

		#endregion

		#region Unity Applovin Override Methods

		void Awake()
		{        
		}

		#endregion

		#region Override Methods

		public override bool HasAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("APPLOVIN");
			return false;
		}

		public override void CacheAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("APPLOVIN");
		}

		/// <summary>
		/// Returning false makes AdManager's ShowAd move on to the next provider.
		/// </summary>
		public override bool ShowAd(TypeOfAd adType)
		{
			HandleNetworkNotDefined("APPLOVIN");
			return false;
		}

		#endregion
    }
}
