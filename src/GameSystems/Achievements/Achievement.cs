using GameSystems.Achievements.Data;
using GameSystems.Statistics;
using Newtonsoft.Json;
using Singleton;
using System;
using UnityEngine;

namespace GameSystems.Achievements
{
    [Balance("Achievements")]
    public class Achievement : MonoBehaviour, IAchievement, IMonoInterface
    {
        private AchievUberView uberView;

        public int ID = -1;
        protected PlayerComponent Player;

        public event TypedEventHandler<IAchievement> Unlocked;
        public AchievUberView UberView
        {
            get
            {
                // Loads on first access if Awake has not run; GetBadge, Unlock and StatisticType
                // read the field directly and need Awake first.
                if (uberView == null)
                {
                    uberView = AchievUberView.GetUberView(ID);
                }
                return uberView;
            }
        }
        protected static GameStatManager StatisticManager
        {
            get
            {
                return GameStatManager.Instance;
            }
        }
        public TypeOfAchievementStat StatisticType
        {
            get
            {
                return uberView.Data.IsSessionAchiev
                    ? TypeOfAchievementStat.Session
                    : TypeOfAchievementStat.Global;
            }
        }
        protected GlobalStat GlobalStat
        {
            get
            {
                return StatisticManager.GlobalStatistic;
            }
        }
        protected SessionStat SessionStat
        {
            get
            {
                return StatisticManager.SessionStatistic;
            }
        }
        public bool IsUnlocked { get { return GetBadge() != TypeOfBadge.None; } }

        protected virtual void Awake()
        {
            uberView = AchievUberView.GetUberView(ID, LocalizationInfo.CurrentCulture);
        }
        protected virtual void Start()
        {
            // Player is only looked up in a battlezone; elsewhere it stays null.
            if (SceneUtils.IsBattlezone)
                OnBattlezoneStarted();
        }

        protected virtual void OnBattlezoneStarted()
        {
            Player = FindObjectOfType<PlayerComponent>();
        }

        public TypeOfBadge GetBadge()
        {
            return (TypeOfBadge)uberView.UserData.Badge;
        }
        public int GetID()
        {
            return ID;
        }
        public Sprite GetSprite()
        {
            return UberView.GetSprite();
        }
        public string GetTitle()
        {
            return UberView.GetTitle();
        }
        public string GetDescription()
        {
            return UberView.GetDescription();
        }

        protected virtual void Unlock()
        {
            var currentBadge = GetBadge();
            // Gold is the top badge, so later unlocks change nothing and raise no event.
            if (currentBadge == TypeOfBadge.Gold)
                return;

            // Steps the stored badge up one level, e.g. Bronze to Silver, so badge values must run
            // consecutively in that order.
            uberView.UserData.Badge++;
            // Local time, not UTC.
            uberView.UserData.UnlockTimeStamp = DateTime.Now;

            OnUnlocked();
        }
        protected virtual void OnUnlocked()
        {
            // Copied to a local so a handler removed after the null check cannot cause a null
            // call.
            var handler = Unlocked;
            if (handler != null)
                handler(this);
        }

        public float GetNextBadgeLimit()
        {
            var currentBadge = (TypeOfBadge)uberView.UserData.Badge;
            switch (currentBadge)
            {
                case TypeOfBadge.Gold:
                    // No badge follows Gold, so the limit is the largest float.
                    return float.MaxValue;
                case TypeOfBadge.Silver:
                    return uberView.Data.GoldLimit;
                case TypeOfBadge.Bronze:
                    return uberView.Data.SilverLimit;
                case TypeOfBadge.None:
                // Unknown badge values fall back to the bronze threshold.
                default:
                    return uberView.Data.BronzeLimit;
            }
        }

        GameObject IMonoInterface.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }
    }
}
