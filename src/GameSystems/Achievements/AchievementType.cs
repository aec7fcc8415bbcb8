namespace GameSystems.Achievements
{
    /// <summary>
    /// The ids of the achievements that the code grants by name (their rows in const.db).
    /// </summary>
    public enum AchievementType
    {
        ShareScreenshot = 3
    }
}
