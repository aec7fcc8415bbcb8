/*
 * Counts mob kills reported by the shared MobEventListener and completes once the tally reaches
 * limit. Initialize subscribes Mob_Killed to that listener's Killed event. Each kill raises count,
 * reports progress, then runs CheckState, which unsubscribes and sets Completed at the threshold.
 * MissionEnd also unsubscribes, so a task that never completes stops counting when the mission
 * ends.
 */
using UnityEngine;

namespace Altevel
{
    public class AllMobKillingTask : MissionTask
    {
        /// <summary>
        /// This value is serialized and Initialize does not reset it, so the inspector value is the
        /// starting tally.
        /// </summary>
        [SerializeField] 
        protected int count;
        [SerializeField] 
        private int limit = 1;

        protected virtual void Mob_Killed(MobEventListener sender, MobComponent mob, IDamageDealer dealer)
        {
            count++;
            OnProgressChanged();
            CheckState();
        }

        public override void Initialize()
        {
            base.Initialize();
            Singleton<MobEventListener>.Instance.Killed += Mob_Killed;
        }

        protected void CheckState()
        {
            if (count >= limit)

            {
                Singleton<MobEventListener>.Instance.Killed -= Mob_Killed;
                State = StateOfTask.Completed;
            }
        }

        public override void MissionEnd()
        {
            base.MissionEnd();
            Singleton<MobEventListener>.Instance.Killed -= Mob_Killed;
        }

        public override float GetProgress()
        {
            // With limit 5 and count 3 this gives 0.6. Kills past the limit clamp to 1.
            return Mathf.Clamp01(count/(float) limit);
        }

        public override string GetFormattedProgress()
        {
            return string.Format("{0} / {1}", count, limit);
        }
    }
}
