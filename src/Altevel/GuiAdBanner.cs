/*
 * Shows an ad banner at the configured position through AdManager while the object is enabled, and
 * hides it when the object is disabled. When IsAutomaticBehaviour is off, Show and Hide must be
 * called manually instead. Both OnEnable and Show return early for premium users, so such users
 * never get a banner from this component.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiAdBanner : MonoBehaviour
    {
        public TypeOfBannerPosition Position;
        public bool IsAutomaticBehaviour = true;

        #region Unity lifecycle

        private void OnEnable()
        {
            if (Singleton<PremiumProvider>.Instance.IsPremium)
            {
                return;
            }

            if (this.IsAutomaticBehaviour)
            {
                this.Show();
            }
        }

        /// <summary>
        /// Unlike showing, hiding has no premium check.
        /// </summary>
        private void OnDisable()
        {
            if (this.IsAutomaticBehaviour)
            {
                this.Hide();
            }
        }

        #endregion

        #region Actions

        public void Show()
        {
            if (Singleton<PremiumProvider>.Instance.IsPremium)
            {
                return;
            }

            Singleton<AdManager>.Instance.ShowBanner(this.Position);
        }

        public void Hide()
        {
            // Hiding is skipped when no AdManager exists.
            if (SingletonUtils.IsExist<AdManager>())
            {
                Singleton<AdManager>.Instance.HideBanner();
            }
        }

        #endregion
    }
}
