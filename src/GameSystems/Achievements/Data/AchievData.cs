namespace GameSystems.Achievements.Data
{
    /// <summary>
    /// The fixed data of an achievement (const.db): its tier limits (0: no such tier) and its icon.
    /// </summary>
    public class AchievData : SqLite.DbEntityKeyAuto
    {
        public int ID { get; set; }
        public bool IsSessionAchiev { get; set; }
        public float BronzeLimit { get; set; }
        public float SilverLimit { get; set; }
        public float GoldLimit { get; set; }
        public string Sprite { get; set; }
    }

    /// <summary>
    /// The title and description of an achievement in one language (const.db).
    /// </summary>
    public class AchievText : SqLite.DbEntityKeyAuto
    {
        public int ID { get; set; }
        public string Culture { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
