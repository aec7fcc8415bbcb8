namespace GameSystems.Achievements
{
    using Altevel;

    /// <summary>
    /// Mobs killed: in one run, or in all runs together with this one.
    /// </summary>
    public class KillsAchievement : Achievement
    {
        protected override void OnBattlezoneStarted()
        {
            base.OnBattlezoneStarted();
            Singleton<MobEventListener>.Instance.Killed += (sender, mob, killer) => CheckLimit(Kills);
        }

        private float Kills
        {
            get
            {
                var kills = SessionStat.KilledMobsCount;
                return StatisticType == TypeOfAchievementStat.Session ? kills : GlobalStat.Auxiliary.TotalKilledMobs + kills;
            }
        }
    }
}
