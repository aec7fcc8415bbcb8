using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Rolls each loot group when a mob dies: the group's probability, scaled by the player's
    /// fortune, decides whether one of its items drops where the mob died.
    /// </summary>
    public class DropManagerGrouped : DropManagerBase<DropManagerGrouped>
    {
        public List<LootProbabilityGroup> Groups = new List<LootProbabilityGroup>();

        protected virtual void Start()
        {
            Singleton<MobEventListener>.Instance.Killed += MobListener_Killed;
        }

        private void MobListener_Killed(MobEventListener sender, MobComponent mob, IDamageDealer dealer)
        {
            float fortune = Singleton<Player>.Instance.Fortune.Amount;
            foreach (var group in Groups)
            {
                if (group.LootCollection.Count == 0 || Random.value >= group.Probability * fortune)
                    continue;

                Drop(group.LootCollection[Random.Range(0, group.LootCollection.Count)], mob.Position);
            }
        }
    }
}
