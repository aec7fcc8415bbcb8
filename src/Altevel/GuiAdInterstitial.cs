/*
 * When the object is enabled, requests an ad of the base's AdType, either at once or after Delay
 * seconds of real time. Premium users get no ad, and nothing happens when ShowOnEnable is off.
 */
using System.Collections;
using UnityEngine;

namespace Altevel
{
	public class GuiAdInterstitial : GuiAdBase
    {
        public float Delay;
        public bool ShowOnEnable = true;

        #region Unity lifecycle

        private void OnEnable()
        {
            if (Singleton<PremiumProvider>.Instance.IsPremium)
            {
                return;
            }

            if (!this.ShowOnEnable)
            {
                return;
            }

            // A zero or negative Delay shows the ad in the same frame as OnEnable.
            if(this.Delay <= 0)
            {
                this.Show();
            }
            else
            {
                this.StartCoroutine(this.ShowCoroutine(this.Delay));
            }
        }
        #endregion

        #region Private Helpers
        private IEnumerator ShowCoroutine(float delay)
        {
            // Unscaled time keeps the delay running even when Time.timeScale is 0.
            float showTime = Time.unscaledTime + delay;

            while (true)
            {
                if (Time.unscaledTime <= showTime)
                {
                    yield return null;
                    continue;
                }

	            this.Show();

	            break;
            }
        }
        #endregion
    }
}
