using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A group of loot that drops with one chance: when the roll passes, one item of the collection
    /// drops at random.
    /// </summary>
    public class LootProbabilityGroup : MonoBehaviour
    {
        [Range(0, 1)]
        public float Probability;

        public List<ILootable> LootCollection = new List<ILootable>();
    }
}
