/*
 * Fills the game-over screen with play time, kill count and bonus count from the SessionStat
 * passed through LevelDataTransferer under the key "SessionStat". Start resets the record styling
 * before ShowGameOverGUI runs. ShowGameOverGUI turns the time yellow and shows the record text and
 * star when the session set a new playtime record.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_GameOver : MonoBehaviour
	{
		[Header("GUI:")]
		public Text TimeValue;
		public Text NewRecordText;
		public Image NewRecordStar;
		public Text KilledValue;
		public Text BonusValue;

		SessionStat sessionStat;

		void Start()
		{
			sessionStat = LevelDataTransferer.GetValueByKey("SessionStat") as SessionStat;

			TimeValue.color = Color.white;
			NewRecordText.gameObject.SetActive(false);
			NewRecordStar.gameObject.SetActive(false);

			ShowGameOverGUI();
		}

		public void ShowGameOverGUI()
		{
			if (sessionStat.IsNewPlaytimeRecord)
				LocalRecordNewLocalRecord();

			TimeValue.text = TimeManager.ToMMSSmmm(sessionStat.PlayTime);
			KilledValue.text = sessionStat.KilledMobsCount.ToString();
			BonusValue.text = sessionStat.BonusesPickedCount.ToString();
		}

		void LocalRecordNewLocalRecord()
		{
			TimeValue.color = Color.yellow;

			NewRecordText.gameObject.SetActive(true);
			NewRecordStar.gameObject.SetActive(true);
		}
	}
}
