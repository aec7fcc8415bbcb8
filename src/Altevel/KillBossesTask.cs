/*
 * Measures progress against the bosses as the share of their combined health removed, and
 * completes once none is alive. Initialize finds every BossMobComponent, subscribes to each
 * LifeModule's Killed and DamageReceived events, and sums their Health as the baseline. Each hit
 * then re-raises progress.
 */
using System.Linq;
using UnityEngine;

namespace Altevel
{
    public class KillBossesTask : MissionTask
    {
        private BossMobComponent[] bosses;
        private float totalHealth;

        public override void Initialize()
        {
            base.Initialize();
            bosses = FindObjectsOfType<BossMobComponent>();
            foreach (var bossMobComponent in bosses)
            {
                bossMobComponent.LifeModule.Killed += BossMobComponent_Killed;
                bossMobComponent.LifeModule.DamageReceived += BossMobComponent_DamageReceived;
                totalHealth += bossMobComponent.LifeModule.Health;
            }
            OnProgressChanged();
        }

        private void BossMobComponent_DamageReceived(IDamageReceiver sender, IDamageDealer dealer, float amount)
        {
            OnProgressChanged();
        }

        public override float GetProgress()
        {
            var currentHealth = bosses.Sum(x => x.LifeModule.CurrentHealth);
            // Example: a baseline of 1000 with 250 health left gives 0.75.
            return Mathf.Clamp01(1f - currentHealth/totalHealth);
        }

        public override string GetFormattedProgress()
        {
            // Shows health remaining rather than removed, so progress 0.75 becomes "25 / 100",
            // truncated toward zero.
            int progress = (int) ((1f - GetProgress())*100f);
            return string.Format("{0} / 100", progress);
        }

        private void BossMobComponent_Killed(IKillable sender, IDamageDealer args)
        {
            sender.Killed -= BossMobComponent_Killed;
            // A single boss dying is not enough; every boss in the array must be dead.
            if (bosses.All(x => !x.LifeModule.IsAlive))
            {
                State = StateOfTask.Completed;
            }
        }
    }
}
