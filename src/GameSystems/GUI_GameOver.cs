/*
 * Fills the game-over screen from the SessionStat stored under the "SessionStat" key: play time,
 * kills and bonuses picked. The time is highlighted and the record text and star are shown only
 * for a new play-time record.
 */
using GameSystems.Statistics;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_GameOver : MonoBehaviour
    {
        [Header("GUI:")]
        public Text TimeValue;
        public Text NewRecordText;
        public Image NewRecordStar;
        public Text KilledValue;
        public Text BonusValue;

        private SessionStat sessionStat;

        void Start()
        {
            // The as cast gives null for any other type, and ShowGameOverGUI reads from the result
            // without a check.
            sessionStat = LevelDataTransferer.GetValueByKey("SessionStat") as SessionStat;
            // The highlight defaults are reset before ShowGameOverGUI so that only a new record
            // turns them on.
            this.TimeValue.color = Color.white;
            NewRecordText.gameObject.SetActive(false);
            NewRecordStar.gameObject.SetActive(false);
            ShowGameOverGUI();
        }

        /// <summary>
        /// Если был установлен новый рекорд в игре, показать гуи с поздравлениями.
        /// </summary>
        public void ShowGameOverGUI()
        {
            if (sessionStat.IsNewPlaytimeRecord)
            {
                LocalRecordNewLocalRecord();
            }
            this.TimeValue.text = TimeManager.ToMMSSmmm(this.sessionStat.PlayTime);
            this.KilledValue.text = sessionStat.KilledMobsCount.ToString();
            this.BonusValue.text = sessionStat.BonusesPickedCount.ToString();
        }

        /// <summary>
        /// Реакция на новый рекорд.
        /// </summary>
        private void LocalRecordNewLocalRecord()
        {
            this.TimeValue.color = Color.yellow;
            this.NewRecordText.gameObject.SetActive(true);
            this.NewRecordStar.gameObject.SetActive(true);
        }

        /// <summary>
        /// На экран рекордов.
        /// </summary>
        public void ToRecordsButton()
        {
            // The "Records" value is left under the MenuState key in PlayerPrefs before the main
            // menu scene loads.
            PlayerPrefs.SetString("MenuState", "Records");
            Application.LoadLevel(SceneUtils.MainMenuScene);
        }
    }
}
