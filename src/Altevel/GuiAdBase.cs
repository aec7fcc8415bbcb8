/*
 * Base for ad UI components. Show forwards the configured ad type, preferred network and timing
 * tag to the AdManager singleton, and subclasses decide when to call it.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiAdBase : MonoBehaviour
    {
        public TypeOfAd AdType = TypeOfAd.Interstitial;
        public TypeOfAdNetwork PrefferedNetwork = TypeOfAdNetwork.Any;

        [Tooltip("This tag is used for checking AD Show Timings by AdManager when IsAvailible(), IsRelaxed and ShowAd called.")]
        public string AdTag = string.Empty;

        public virtual void Show()
        {
            Singleton<AdManager>.Instance.ShowAd(this.AdType, this.PrefferedNetwork, this.AdTag);
        }
    }
}
