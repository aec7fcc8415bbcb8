using System;
using UnityEngine;
using UnityEngine.Events;

namespace Altevel
{
    /// <summary>
    /// An item of a collect mission lying on the field. The player takes it by walking over it
    /// (ItemCollected) and carries it until he reaches a CollectionTarget, where it is placed and
    /// leaves the field (ItemRemoved).
    /// </summary>
    [RequireComponent(typeof(CircleCollider2D))]
    public class CollectionItem : MonoBehaviour
    {
        [Serializable]
        public class CollectionItemEvent : UnityEvent<CollectionItem>
        {
        }

        public CollectionItemEvent ItemCollected = new CollectionItemEvent();
        public CollectionItemEvent ItemRemoved = new CollectionItemEvent();

        private Transform carrier;

        public bool IsCollected
        {
            get { return carrier != null; }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (IsCollected || collision.GetComponent<Player>() == null)
                return;

            carrier = collision.transform;
            ItemCollected.Invoke(this);
        }

        private void LateUpdate()
        {
            if (IsCollected)
            {
                transform.position = carrier.position;
            }
        }

        public void Remove()
        {
            gameObject.SetActive(false);
            ItemRemoved.Invoke(this);
        }
    }
}
