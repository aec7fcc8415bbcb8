/*
 * Raises a loot group's drop probability when it starts, and puts the saved value back after the
 * first drop from that group, then stops listening for drops.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ProbabilityModifier : MonoBehaviour
    {
        public LootProbabilityGroup TargetGroup;

        [Range(0, 1)]
        public float BoostedProbability = 0.25f;

        private float cachedProbability;
        private Player player;

        protected virtual void Start()
        {
            // The original value is saved first so it can be restored later.
            cachedProbability = TargetGroup.Probability;
            TargetGroup.Probability = BoostedProbability;
            player = FindObjectOfType<Player>();
            DropManagerBase<DropManagerGrouped>.Instance.Droped += Instance_Droped;
        }

        private void Instance_Droped(ILootable obj)
        {
            // Drops from other groups are ignored and keep the boost active.
            if (TargetGroup.LootCollection.Contains(obj))
            {
                TargetGroup.Probability = cachedProbability;
                DropManagerBase<DropManagerGrouped>.Instance.Droped -= Instance_Droped;
            }
        }
    }
}
