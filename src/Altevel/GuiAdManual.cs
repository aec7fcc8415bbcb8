/*
 * Drives a button that shows a rewarded-style ad on click. A coroutine polls AdManager every 0.1 s
 * of real time. The button and the listed objects are enabled only while an ad of AdType is loaded
 * and the timing tag is relaxed. A click heals through SecondBreath, requests the ad, reports
 * success to analytics, and refreshes the state at once.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	[RequireComponent(typeof(Button))]
	public class GuiAdManual : GuiAdBase
    {
        private Button button;

        private IEnumerator adCheckRoutine;

        /// <summary>
        /// When false, availability is still queried, but the button and affectedObjects are left
        /// alone.
        /// </summary>
        public bool IsInteractionManaged = true;

		/// <summary>
		/// These are switched active or inactive together with the button's interactability.
		/// </summary>
		[SerializeField]
        private List<GameObject> affectedObjects = new List<GameObject>();

        #region Unity lifecycle

        private void Awake()
        {
            this.button = this.GetComponent<Button>();
            this.button.onClick.AddListener(this.OnButtonClick);
        }

        private void OnEnable()
        {
            // A managed button starts non-interactable so it cannot be clicked before availability
            // has been checked.
            if (this.IsInteractionManaged)
            {
                this.button.interactable = false;
            }

            this.adCheckRoutine = this.AdCheckCoroutine();
            this.StartCoroutine(this.adCheckRoutine);
        }

        private void OnDisable()
        {
            if (this.adCheckRoutine != null)
            {
                this.StopCoroutine(this.adCheckRoutine);
                this.adCheckRoutine = null;
            }
        }

        #endregion

        #region Helpers

        private void OnButtonClick()
        {
            this.Show();
        }

        /// <summary>
        /// Order matters here. The heal happens before the ad request, and the return value of the
        /// base Show is not checked. UpdateButtonState runs right after, so the button reflects the
        /// new state without waiting up to 0.1 s for the next poll.
        /// </summary>
        public override void Show()
        {
            Singleton<SecondBreath>.Instance.Heal();

            base.Show();

            Singleton<AnalyticsWrapper>.Instance.SecondBreatheAdsSucceed();
            this.UpdateButtonState();
        }

        private IEnumerator AdCheckCoroutine()
        {
            // Starting at -1 makes the first loop pass check immediately, because unscaledTime is
            // never negative.
            float nextCheckTime = -1f;

            while (true)
            {
                if (Time.unscaledTime > nextCheckTime)
                {
                    this.UpdateButtonState();

                    nextCheckTime = Time.unscaledTime + 0.1f;
                }

                yield return null;
            }
        }

        private void UpdateButtonState()
        {
            bool isAdAvailible = Singleton<AdManager>.Instance.HasAd(this.AdType);
            // The button counts as available only if both checks pass: the ad is loaded and
            // AdManager considers the tag relaxed.
            isAdAvailible &= Singleton<AdManager>.Instance.IsRelaxed(this.AdTag);

            if (!this.IsInteractionManaged)
            {
                return;
            }

            this.button.interactable = isAdAvailible;

            for (int i = 0; i < this.affectedObjects.Count; i++)
            {
                this.affectedObjects[i].SetActive(isAdAvailible);
            }
        }

        #endregion
    }
}
