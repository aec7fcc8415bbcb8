using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Loot lying on the field. When the living player walks over it, its effect is activated on
    /// him through the BonusManager and the pickup is gone; an effect that is its child outlives it.
    /// </summary>
    [RequireComponent(typeof(CircleCollider2D))]
    public class LootPickup : MonoBehaviour, ILootable
    {
        /// <summary>
        /// The object whose IPlayerActivatable components act on the player: a bonus carried as an
        /// inactive child, an effect in the scene, or this pickup itself (a weapon).
        /// </summary>
        public GameObject Effect;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            var player = collision.GetComponent<Player>();
            if (player == null || !player.IsAlive)
                return;

            if (Effect.transform.parent == transform)
            {
                Effect.transform.SetParent(null);
            }
            Singleton<BonusManager>.Instance.ActivateBonus(Effect, player);
            Destroy(gameObject);
        }
    }
}
