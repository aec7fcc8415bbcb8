/*
 * Counts only kills of the configured mobType. Other mobs are dropped before the base tally and
 * completion check.
 */
using UnityEngine;

namespace Altevel
{
    public class MobKillingTask : AllMobKillingTask
    {
        [SerializeField] private TypeOfMob mobType;


        protected override void Mob_Killed(MobEventListener sender, MobComponent mob, IDamageDealer dealer)
        {
            if (mob.TypeOfMob != mobType)
            {
                return;
            }
            base.Mob_Killed(sender, mob, dealer);
        }
    }
}
