/*
 * Collects statistics for one battle session and adds them into the stored global statistics when
 * the player dies. Outside the battle zone, Start disables the component. Otherwise it publishes
 * the session object, subscribes to achievement, mob and player events, and loads the global
 * stats. Handlers and Update build up counters, play time and distance while the player lives.
 * SessionEnded merges the session into freshly loaded global stats, recomputes overall progress
 * from achievements and saves the result.
 */
namespace Altevel
{
	using System;
    using System.Linq;
    using GameSystems.Achievements;
	using GameSystems.Statistics;

    public class GameStatManager : Singleton<GameStatManager>
    {
        public SessionStat SessionStatistic = new SessionStat();

        private GlobalStat globalStatistic;

        private Player player;

         /// <summary>
         /// Loaded lazily on first read; Start and SessionEnded also assign it directly.
         /// </summary>
         public GlobalStat GlobalStatistic
        {
            get
            {
                if (this.globalStatistic == null)
                {
                    this.globalStatistic = GlobalStat.GetGlobalStat();
                }

                return this.globalStatistic;
            }
        }

        public bool IsNewPlaytimeRecord
        {
            get { return this.SessionStatistic.IsNewPlaytimeRecord; }
        }

        protected virtual void Start()
        {
            // Returning early leaves all events unsubscribed and player unset, and disabling stops
            // Update from running.
            if (!SceneUtils.IsBattlezone)
            {
                this.enabled = false;
                return;
            }

            LevelDataTransferer.Add("SessionStat", this.SessionStatistic);
            Singleton<AchievementManager>.Instance.AchievementUnlocked += this.Instance_AchievementUnlocked;
            Singleton<MobEventListener>.Instance.Killed += this.MobListener_Killed;
            this.globalStatistic = GlobalStat.GetGlobalStat();
            this.SessionStatistic.IsAutotargetingEnabled = Singleton<AmSettings>.Instance.IsAutoAimOn;

            // Every player subscription below depends on a Player being present in the scene.
            this.player = FindObjectOfType<Player>();
            this.player.WeaponShooted += this.Player_WeaponShooted;
            this.player.BonusPicked += this.Player_BonusPicked;
            this.player.PerkPicked += this.Player_PerkPicked;
            this.player.DamageReceived += this.Player_DamageReceived;
            this.player.HealReceived += this.Player_HealReceived;
            this.player.Died += this.Player_Died;
        }

        private void Instance_AchievementUnlocked(IAchievement args)
        {
            // Ids are kept unique, so an achievement unlocked twice in one session counts once
            // toward progress.
            var list = this.SessionStatistic.SessionUnlockedAchievementsIDs;
            var id = args.GetID();
            if (!list.Contains(id))
            {
                list.Add(id);
            }
        }

        protected virtual void Update()
        {
            if (!SceneUtils.IsBattlezone)
            {
                return;
            }

            // Counting stops at death, so play time and distance freeze at the moment the player
            // dies.
            if (!this.player.IsAlive)
            {
                return;
            }

            this.SessionStatistic.PlayTime += UnityEngine.Time.deltaTime;
            // Compared against the best play time stored before this session, which is only
            // updated in SessionEnded.
            this.SessionStatistic.IsNewPlaytimeRecord = this.SessionStatistic.PlayTime > this.GlobalStatistic.Auxiliary.MaxPlayTime;

            this.SessionStatistic.UpdateCoveredDisatence(this.player.transform.position);
        }

        private void Player_Died(Player sender, IDamageDealer args)
        {
            this.SessionEnded();
        }

        private void Player_HealReceived(IHealReceiver sender, IHealer args0, float args1)
        {
            this.SessionStatistic.HealReceivedAmount += args1;
        }

        private void Player_DamageReceived(IDamageReceiver sender, IDamageDealer args0, float args1)
        {
            this.SessionStatistic.DamageReceivedAmount += args1;
        }

        private void Player_PerkPicked(Player sender, IPerk args)
        {
            this.SessionStatistic.PerksUnlockedCount++;
        }

        private void Player_BonusPicked(Player sender, IBonus args, bool contains)
        {
            this.SessionStatistic.BonusesPickedCount++;
        }

        private void Player_WeaponShooted(Player sender, WeaponComponent args0, BulletComponent args1)
        {
            this.SessionStatistic.BulletShots++;
        }

        private void MobListener_Killed(MobEventListener sender, MobComponent args0, IDamageDealer args1)
        {
            this.SessionStatistic.KilledMobs[args0.TypeOfMob]++;
            // Kills made by a bonus are not credited to any weapon.
            if (!(args1 is IBonus))
            {
                // The kill is credited to whichever weapon the player holds when the mob dies.
                this.SessionStatistic.UsedWeaponDeadshots[this.player.Weapon.WeaponType] += 1;
            }
        }

        private void SessionEnded()
        {
            // Republished under the same key once the session has finished.
            LevelDataTransferer.Add("SessionStat", this.SessionStatistic);

            // проводим все данные в глобальную статистику.
            var global = GlobalStat.GetGlobalStat();
            var session = this.SessionStatistic;

            global.Auxiliary.TotalCoveredDistance += session.CoveredDistance;
            global.Auxiliary.TotalKilledMobs += session.KilledMobsCount;
            global.Auxiliary.TotalPlayTime += session.PlayTime;
            global.Auxiliary.TotalPlayedSessions++;
            global.Auxiliary.TotalShotsMade += session.BulletShots;
            global.Auxiliary.TotalBonusesPicked += session.BonusesPickedCount;
            global.Auxiliary.TotalPerksUnlocked += session.PerksUnlockedCount;

            if (global.Auxiliary.MaxKilledMobs < session.KilledMobsCount)
            {
                global.Auxiliary.MaxKilledMobs = session.KilledMobsCount;
            }

            if (global.Auxiliary.MaxPlayTime < session.PlayTime)
            {
                global.Auxiliary.MaxPlayTime = session.PlayTime;
            }

            // Обновляем статистику по мобам, перебором из класса сессионной статистики.
            foreach (var killedMob in session.KilledMobs)
            {
                // First throws if no stored row matches the type's invariant string, so every mob
                // type needs a row.
                global.MobsKilled.First(i => i.Mob == killedMob.Key.ToStringInvariant()).Count += killedMob.Value;
            }

            foreach (var deadshots in session.UsedWeaponDeadshots)
            {
                // The same rule applies to weapons: each weapon type needs a matching stored row.
                global.WeaponDeadshots.First(i => i.Weapon == deadshots.Key.ToStringInvariant()).Count += deadshots.Value;
            }

            // Обновляем статистику по прогрессу.
            var achievs = AchievUberView.GetAllUberView(Lean.LocalizationInfo.CurrentCulture);
            // Progress is earned badges plus this session's unlocks, divided by the possible
            // total. For example, a simple achievement with badge 1, a tiered one with badge 2 and
            // one session unlock give (1+1+2)/(1+3) = 1, stored as 100.
            var progressCounter = (float)this.SessionStatistic.SessionUnlockedAchievementsIDs.Count;
            var progressMaxCounter = 0f;
            foreach (var item in achievs)
            {
                // An achievement with neither a gold nor a silver limit weighs 1 toward the
                // maximum; any other weighs 3.
                var isSimpleAchiev = item.Data.GoldLimit == 0 && item.Data.SilverLimit == 0;
                progressCounter += item.UserData.Badge;
                if (isSimpleAchiev)
                {
                    progressMaxCounter += 1;
                }
                else
                {
                    progressMaxCounter += 3;
                }
            }

            // With no achievements the divisor is zero, so float division gives NaN, or infinity
            // if there were session unlocks.
            var progress = progressCounter / progressMaxCounter;
            global.Auxiliary.TotalGameProgress = progress * 100f;

            global.UpdateBestPlaytimeStat(session.PlayTime);
            this.globalStatistic = global;
            Logger.Log(" ============= Database saving {0}", DateTime.Now);
            this.globalStatistic.Save(); // перезаписываем в базу данных.
            Logger.Log(" ============= Database saved {0}", DateTime.Now);
        }
	}
}
