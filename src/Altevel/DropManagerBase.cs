using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Base of the drop managers: places a copy of an item on the field and reports which item dropped.
    /// </summary>
    public abstract class DropManagerBase<T> : Singleton<T> where T : MonoBehaviour
    {
        public event Action<ILootable> Droped;

        protected void Drop(ILootable loot, Vector2 position)
        {
            Instantiate(loot.gameObject, position, Quaternion.identity);
            if (Droped != null)
            {
                Droped(loot);
            }
        }
    }
}
