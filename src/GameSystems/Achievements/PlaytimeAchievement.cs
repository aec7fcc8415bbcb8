namespace GameSystems.Achievements
{
    /// <summary>
    /// Seconds played: in one run, or in all runs together with this one.
    /// </summary>
    public class PlaytimeAchievement : Achievement
    {
        protected virtual void Update()
        {
            if (Player == null || !Player.IsAlive)
                return;

            var time = SessionStat.PlayTime;
            CheckLimit(StatisticType == TypeOfAchievementStat.Session ? time : GlobalStat.Auxiliary.TotalPlayTime + time);
        }
    }
}
