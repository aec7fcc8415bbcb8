namespace GameSystems.Achievements
{
    /// <summary>
    /// Whether an achievement measures one run or the stored totals.
    /// </summary>
    public enum TypeOfAchievementStat
    {
        Session,
        Global
    }
}
