using System.Collections.Generic;
using GameSystems.Achievements;
using GameSystems.Statistics;
using UnityEngine;

namespace GameSystems
{
	/// <summary>
	/// Read-only grid of unlocked achievements, either for the whole game or for the last session
	/// only.
	/// </summary>
	public class GUI_AchievementsScreenshot : GUI_Achievements
	{
		private const string AchImagePrefab = "AchievementImage";

		/// <summary>
		/// Взять информацию о достижениях сессии могут и получить из полного списка.
		/// </summary>
		public bool IsSessionRecords;

        /// <summary>
        /// No popup is created, because cells here get no click handler.
        /// </summary>
        protected override void OnAwake()
        {
            // ничего не делать.
        }

		/// <summary>
		/// Cells are filled only from OnEnable, and Awake's creation covers every achievement, so
		/// any subset fits.
		/// </summary>
		protected override void OnEnable()
		{
			List<AchievUberView> achRecords;
			var allAchievUberView = AchievUberView.GetAllUberView();
			allAchievUberView = allAchievUberView.OrderBy(x => x.UserData.UnlockTimeStamp).ToList();
			if (IsSessionRecords)
			{
				// Session mode reads the "SessionStat" entry handed over by LevelDataTransferer
				// and keeps only achievements unlocked during that session.
				var sessStat = (SessionStat) LevelDataTransferer.GetValueByKey("SessionStat");
				var ids = sessStat.SessionUnlockedAchievementsIDs;
				achRecords = allAchievUberView
					.Where(achievementUberView => achievementUberView.UserData.Badge != 0
						&& ids.Contains(achievementUberView.ID)).ToList();
			}
			else
			{
				achRecords = allAchievUberView
					.Where(achievementUberView => achievementUberView.UserData.Badge != 0).ToList();
			}

			SetAchievementsData(achRecords);
		}

		protected override void OnCreateItem(GUI_Achievement item)
		{
			// пока не даем обработчик на нажатия. Вдруг почнут на телефоне тыкать в контент?
		}

		/// <summary>
		/// Uses an image-only prefab in place of the button prefab.
		/// </summary>
		protected override GUI_Achievement LoadItemPrefab()
		{
			return Resources.Load<GUI_Achievement>(AchImagePrefab);
		}
	}
}
