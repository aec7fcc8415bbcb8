/*
 * Shows a rate-the-game dialog every LevelsStep missions until the player rates, and rewards
 * rating with currency. The rated flag and the mission index of the last showing are kept in
 * EncryptedPrefs, so they survive restarts. The dialog is the first child of this object and is
 * shown and hidden through WindowManager.
 */
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class RateThisApp : MonoBehaviour
    {
        private const string RATED_KEY = "Rated";
        private const string LAST_SHOW_KEY = "LastShowTime";

        public Text RewardAmountText;
        [SerializeField] private int rewardAmount = 1;
        [SerializeField] private TypeOfCurrency currency = TypeOfCurrency.Hard;

        public float Delay = 2;
        public int LevelsStep = 5;

        public bool IsRated
        {
            get { return EncryptedPrefs.GetBool(RATED_KEY, false); }
            set { EncryptedPrefs.SetBool(RATED_KEY, value); }
        }

        public int LastShowTime
        {
            // A value of -1 means the dialog was never shown.
            get { return EncryptedPrefs.GetInt(LAST_SHOW_KEY, -1); }
            set { EncryptedPrefs.SetInt(LAST_SHOW_KEY, value); }
        }

        private void Start()
        {
            if (IsRated)
            {
                return;
            }

            var missionID = Singleton<MissionManager>.Instance.GetIndexOf(Singleton<MissionManager>.Instance.CurrentMissionInfo);
            // With LevelsStep 5 and no showing yet (-1), the first showing is at mission index 4,
            // then at 9, 14 and so on.
            if (missionID < LastShowTime + LevelsStep)
            {
                return;
            }

            // Stored before showing, so the dialog will not reappear until LevelsStep more
            // missions have passed.
            LastShowTime = missionID;

            RewardAmountText.text = "x" + rewardAmount;

            Show();
        }

        [ContextMenu("Show")]
        void Show()
        {
            var dialog = transform.GetChild(0).gameObject;
            Singleton<WindowManager>.Instance.Show(dialog, Delay);
        }

        /// <summary>
        /// Editor menu action that clears both saved values so the dialog can be tested again.
        /// </summary>
        [ContextMenu("Reset")]
        void Reset()
        {
            IsRated = false;
            LastShowTime = -1;
        }

        public void Hide()
        {
            var dialog = transform.GetChild(0).gameObject;
            Singleton<WindowManager>.Instance.HideAnimated(dialog);
        }

        public void RateGame()
        {
            // Marked rated before the reward is granted, so Start stops showing the dialog from
            // now on.
            IsRated = true;
            Hide();
            Singleton<Store>.Instance.AddCurrency(currency, rewardAmount, true);
            Singleton<AboutUs>.Instance.RateUs();
        }
    }
}
