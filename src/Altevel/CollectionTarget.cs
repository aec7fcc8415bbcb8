using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Where the player places the collection items he carries: each one he brings in is placed.
    /// </summary>
    [RequireComponent(typeof(CircleCollider2D))]
    public class CollectionTarget : MonoBehaviour
    {
        public event Action<CollectionTarget> ItemPlaced;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.GetComponent<Player>() == null)
                return;

            foreach (var item in FindObjectsOfType<CollectionItem>())
            {
                if (!item.IsCollected)
                    continue;

                item.Remove();
                if (ItemPlaced != null)
                {
                    ItemPlaced(this);
                }
            }
        }
    }
}
