namespace Altevel
{
    /// <summary>
    /// Collects the statistics of a run in the battle zone; bullets count their hits here.
    /// </summary>
    public class GameStatManager : Singleton<GameStatManager>
    {
        public SessionStat SessionStatistic = new SessionStat();

        /// <summary>
        /// Published at start so later scenes can reach this run's statistics.
        /// </summary>
        protected virtual void Start()
        {
            LevelDataTransferer.Add("SessionStat", this.SessionStatistic);
            Singleton<Player>.Instance.WeaponShooted += this.Player_WeaponShooted;
        }

        private void Player_WeaponShooted(Player sender, WeaponComponent weapon, BulletComponent bullet)
        {
            this.SessionStatistic.BulletShots++;
        }
    }
}
