/*
 * Popup that offers the dying player a revive, and enabling it pauses time. Heal counts a use,
 * restores HealAmount of the player's maximum health, hides the window and grants invulnerability.
 * Kill hides the window and calls Player.Die. Both raise SecondBreatheUsed, which lifts the pause
 * first.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]SecondBreath")]
    public class SecondBreath : Singleton<SecondBreath>
    {
        public event Action<bool> SecondBreatheUsed;

        public IDamageDealer MobDamageDealer;

        /// <summary>
        /// Fraction of maximum health to restore. For example, 0.5 with a Health.Amount of 100 sets
        /// health to 50.
        /// </summary>
        [Range(0,1)]
        public float HealAmount = 1f;

        /// <summary>
        /// True after the first Heal. Awake resets UseCount to zero.
        /// </summary>
        public bool IsUsed
        {
            get
            {
                return UseCount > 0;
            }
        }

        public int UseCount;

        protected override void Awake()
        {
            base.Awake();
            UseCount = 0;

            // The handler only logs the reward.
            Singleton<AdManager>.Instance.RewardedCompleted += Instance_RewardedCompleted;
        }

        private void OnEnable()
        {
            Singleton<TimeManager>.Instance.SetPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (SingletonUtils.IsExist<AdManager>())
            {
                Singleton<AdManager>.Instance.RewardedCompleted -= Instance_RewardedCompleted;
            }
        }

        private void Instance_RewardedCompleted(IAdProvider sender, int reward, string rewardInfo)
        {
            Logger.Log("Reward added: ", reward);
        }

        public void Show()
        {
            Singleton<WindowManager>.Instance.Show(gameObject);
        }

        public void Heal()
        {
            UseCount++;
            Player player = Singleton<Player>.Instance;
            float amount = player.Health.Amount;

            player.Health.SetValue(amount * HealAmount);
            Singleton<WindowManager>.Instance.HideAnimated(0.5f);
            Singleton<BonusManager>.Instance.ActivateBonus<Invulnerability>();

            OnSecondBreatheUsed(true);
        }
        
        public void Kill()
        {
            Singleton<WindowManager>.Instance.Hide(gameObject);
            Singleton<Player>.Instance.Die();
            OnSecondBreatheUsed(false);
        }

        /// <summary>
        /// Waits the given delay through UtilsCoroutine.WaitForRealTime, then kills the player and
        /// lifts the pause. Unlike Kill(), it neither hides the window nor raises
        /// SecondBreatheUsed.
        /// </summary>
        public void Kill(float delay)
        {
            StartCoroutine(KillCoroutine(delay));
        }
        
        IEnumerator KillCoroutine(float delay)
        {
            yield return UtilsCoroutine.WaitForRealTime(delay);
            Singleton<Player>.Instance.Die();
            Singleton<TimeManager>.Instance.ResetPause();
        }
        #region Events
        protected virtual void OnSecondBreatheUsed(bool isHealed)
        {
            Singleton<TimeManager>.Instance.ResetPause();
            if (SecondBreatheUsed != null)
            {
                SecondBreatheUsed(isHealed);
            }
        }
        #endregion
    }
}
