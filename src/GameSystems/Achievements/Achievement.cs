/*
 * A Unity component that tracks one achievement's badge tier and raises it as a measured value
 * crosses configured limits. Its view object, fetched by ID, holds both the tier limits and the
 * player's saved badge, progress and unlock time. A subclass passes a statistic value to
 * CheckLimit, which calls Unlock once per tier reached; each Unlock bumps the badge one step and
 * fires Unlocked. Start looks up the Player only in battlezone scenes.
 */
using GameSystems.Achievements.Data;
using GameSystems.Statistics;
using Newtonsoft.Json;
using Altevel;
using System;
using UnityEngine;

namespace GameSystems.Achievements
{
    [Balance("Achievements")]
    public class Achievement : MonoBehaviour, IAchievement, IMonoInterface
    {
        private AchievUberView uberView;

        public int ID = -1;
        protected Player Player;

        public event TypedEventHandler<IAchievement> Unlocked;
        public AchievUberView UberView
        {
            get
            {
                // Fetches by ID without a culture if read before Awake; GetBadge, StatisticType
                // and Unlock read the field directly and so rely on Awake having run.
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
        /// <summary>
        /// True once any tier, even Bronze, has been reached.
        /// </summary>
        public bool IsUnlocked { get { return GetBadge() != TypeOfBadge.None; } }

        protected virtual void Awake()
        {
            uberView = AchievUberView.GetUberView(ID, Lean.LocalizationInfo.CurrentCulture);
        }
        protected virtual void Start()
        {
            if (SceneUtils.IsBattlezone)
                OnBattlezoneStarted();
        }

        protected virtual void OnBattlezoneStarted()
        {
            Player = FindObjectOfType<Player>();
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
            // Gold is the top tier, so the badge never moves past it.
            if (currentBadge == TypeOfBadge.Gold)
                return;

            // Steps one tier up, in the order GetNextBadgeLimit walks: None, Bronze, Silver, Gold.
            uberView.UserData.Badge++;
            uberView.UserData.UnlockTimeStamp = DateTime.Now;

            OnUnlocked();
        }
        protected virtual void OnUnlocked()
        {
            // Copying to a local keeps a handler that unsubscribes between the check and the call
            // from leaving a null delegate.
            var handler = Unlocked;
            if (handler != null)
                handler(this);
        }

        /// <summary>
        /// Raises the badge while the measured value reaches the next tier's limit (a limit of 0:
        /// the achievement has no such tier), and keeps the progress toward the next one.
        /// </summary>
        protected void CheckLimit(float value)
        {
            var limit = GetNextBadgeLimit();
            // With limits 10, 50 and 100 and value 60 at None, this unlocks Bronze, then Silver,
            // and stops at limit 100.
            while (limit > 0 && limit < float.MaxValue && value >= limit)
            {
                Unlock();
                limit = GetNextBadgeLimit();
            }
            // That case stores 60/100 = 0.6; at Gold (limit float.MaxValue) or with a limit of 0,
            // progress is 1.
            uberView.UserData.CurrentProgress = limit > 0 && limit < float.MaxValue ? Mathf.Clamp01(value / limit) : 1;
        }

        public float GetNextBadgeLimit()
        {
            var currentBadge = (TypeOfBadge)uberView.UserData.Badge;
            switch (currentBadge)
            {
                case TypeOfBadge.Gold:
                    return float.MaxValue;
                case TypeOfBadge.Silver:
                    return uberView.Data.GoldLimit;
                case TypeOfBadge.Bronze:
                    return uberView.Data.SilverLimit;
                case TypeOfBadge.None:
                default:
                    return uberView.Data.BronzeLimit;
            }
        }

        /// <summary>
        /// Satisfies the interface by returning the component's own GameObject.
        /// </summary>
        GameObject IMonoInterface.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }
    }
}
