namespace GameSystems.Achievements
{
    using System;
    using Altevel;

    /// <summary>
    /// The player's state of an achievement (local_01.db): its badge, when it was last raised and
    /// the progress toward the next one (0..1).
    /// </summary>
    public class AchievUserData : SqLite.DbEntityKeyAuto
    {
        public int ID { get; set; }
        public int Badge { get; set; }
        public DateTime UnlockTimeStamp { get; set; }
        public float CurrentProgress { get; set; }

        /// <summary>
        /// Gives a simple achievement its badge, unless it has one, and saves it.
        /// </summary>
        public static void UnlockAchievement(int id)
        {
            var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
            var userData = db.Table<AchievUserData>().Where(data => data.ID == id).First();
            if (userData.Badge != 0)
                return;

            userData.Badge = 1;
            userData.UnlockTimeStamp = DateTime.Now;
            userData.Save();
        }

        public void Save()
        {
            Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false).Update(this);
        }
    }
}
