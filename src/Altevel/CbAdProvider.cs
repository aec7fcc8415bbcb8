using UnityEngine;

namespace Altevel
{
    /// <summary>This class is intended to be used with the AdManager class.
    /// This class manages Chartboost Ads.
    /// This class sends callbacks to AdManager.</summary>
    public class CbAdProvider : AdProviderBase, IAdProvider
    {
        /// <summary>
        /// Chartboost keys and signs are kept per platform for the inspector; nothing in this class
        /// reads them.
        /// </summary>
        [TextArea(1, 1)]
        public string AppKeyAndroid = string.Empty;

        [TextArea(1, 2)]
        public string AppSignAndroid = string.Empty;

        [TextArea(1, 1)]
        public string AppKeyIOS = string.Empty;

        [TextArea(1, 2)]
        public string AppSignIOS = string.Empty;

        public override TypeOfAdNetwork AdNetwork
        {
            get { return TypeOfAdNetwork.Chartboost; }
        }

        /// <summary>
        /// ShowAd, HasAd and CacheAd all report the network as not defined; ShowAd and HasAd always
        /// return false, so this provider never serves an ad.
        /// </summary>
        public override bool ShowAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("CB");
            return false;
        }

        public override bool HasAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("CB");
            return false;
        }

        public override void CacheAd(TypeOfAd adType)
        {
            this.HandleNetworkNotDefined("CB");
        }
    }
}
