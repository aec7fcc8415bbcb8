using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Only kills of mobType count toward the limit.
    /// </summary>
    public class MobKillingTask : AllMobKillingTask
    {
        [SerializeField] private TypeOfMob mobType;


        protected override void Mob_Killed(MobEventListener sender, MobComponent args0, IDamageDealer args1)
        {
            if (args0.TypeOfMob != mobType)
            {
                return;
            }
            base.Mob_Killed(sender, args0, args1);
        }
    }
}
