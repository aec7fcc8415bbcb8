/*
 * Draws two immediate-mode test buttons near the lower left of the screen that request a rewarded
 * or an interstitial ad from any network, with no tag.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiAdDemo : MonoBehaviour
    {
        private void OnGUI()
        {
            // Font size is 5% of screen height.
            GUI.skin.button.fontSize = (int)(0.05f * Screen.height);

            Rect buttonRect = new Rect(0.10f * Screen.width, 0.9f * Screen.height, 0.4f * Screen.width, 0.1f * Screen.height);

            // Each following button moves up by one and a half button heights. At a screen height
            // of 1000 px the first button sits at y=900 and the second at y=750.
            float height = -buttonRect.height * 1.5f;
            if (GUI.Button(buttonRect, "Show Rewarded"))
            {
                Singleton<AdManager>.Instance.ShowAd(TypeOfAd.Rewarded, TypeOfAdNetwork.Any, string.Empty);
            }

            buttonRect.y += height;

            if (GUI.Button(buttonRect, "Show Interstitial"))
            {
                Singleton<AdManager>.Instance.ShowAd(TypeOfAd.Interstitial, TypeOfAdNetwork.Any, string.Empty);
            }
        }
    }
}
