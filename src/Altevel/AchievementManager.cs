using System;
using System.Linq;
using GameSystems.Achievements;

namespace Altevel
{
    /// <summary>
    /// Holds the achievements as its children: saves each unlock and passes it on, and tells the
    /// game progress, the share of all badges the player has (0..1).
    /// </summary>
    [SingletonPrefab("[Resource]AchievementManager")]
    public class AchievementManager : Singleton<AchievementManager>
    {
        public event Action<IAchievement> AchievementUnlocked;

        /// <summary>
        /// An achievement without silver and gold limits counts 1, a tiered one 3.
        /// </summary>
        public float GameProgress
        {
            get
            {
                var views = AchievUberView.GetAllUberView();
                float max = views.Sum(view => view.Data.SilverLimit == 0 && view.Data.GoldLimit == 0 ? 1 : 3);
                return max > 0 ? views.Sum(view => view.UserData.Badge) / max : 0;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            foreach (var achievement in GetComponentsInChildren<Achievement>(true))
            {
                achievement.Unlocked += Achievement_Unlocked;
            }
        }

        private void Achievement_Unlocked(IAchievement achievement)
        {
            ((Achievement)achievement).UberView.UserData.Save();
            if (AchievementUnlocked != null)
            {
                AchievementUnlocked(achievement);
            }
        }
    }
}
