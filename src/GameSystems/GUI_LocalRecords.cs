/*
 * When enabled, writes the best play times into the record text slots and the overall game
 * progress as a whole percent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameSystems.Statistics;
using GameSystems;

namespace GameSystems
{
    /// <summary>Класс для GUI таблицы рекордов</summary>
    public class GUI_LocalRecords : MonoBehaviour
    {
        public Text GameProgressText;
        public List<Text> RecordTexts;

        public string SourceName = "LocalRecords";

        protected virtual void OnEnable()
        {
            var manager = GlobalStat.GetGlobalStat();

            List<BestPlaytimeStatData> bestPlaytimes = manager.BestPlaytimes;
            for (int i = 0; i < bestPlaytimes.Count; i++)
            {
                string postfix = ". ";
                // Only the first entry gets two spaces after its number.
                if (i == 0)
                {
                    postfix = ".  ";
                }

                // RecordTexts needs a slot for every entry in BestPlaytimes.
                RecordTexts[i].text = (i + 1) + postfix + TimeManager.ToMMSSmmm(bestPlaytimes[i].Playtime);
            }

            // The progress is rounded to an integer, so 42.6 shows as "43%".
            var gameProgress = Mathf.RoundToInt(manager.Auxiliary.TotalGameProgress);
            this.GameProgressText.text = string.Format("{0}%", gameProgress);
        }
    }
}
