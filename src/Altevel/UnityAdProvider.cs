/*
 * Unity Ads provider for the ad manager. CacheAd, HasAd and ShowAd each only call
 * HandleNetworkNotDefined, so HasAd and ShowAd always return false.
 */
namespace Altevel
{
    public class UnityAdProvider : AdProviderBase, IAdProvider
    {
        public const string INTERSTITIAL_ZONE = "defaultZone";
        public const string REWARDED_ZONE = "rewardedVideoZone";

        public string AppIdAndroid = string.Empty;
        public string AppIdIOS = string.Empty;

        #region Properties

        public override TypeOfAdNetwork AdNetwork
        {
            get { return TypeOfAdNetwork.UnityAds; }
        }

        /// <summary>
        /// Returns the Android id on every platform.
        /// </summary>
        public string AppId
        {
            get
            {
                return this.AppIdAndroid;
            }
        }

        #endregion

        #region Actions

        public override void CacheAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("UNITY_ADS");
        }

        public override bool HasAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("UNITY_ADS");
            return false;
        }

        public override bool ShowAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("UNITY_ADS");
            return false;
        }

        #endregion
    }
}
