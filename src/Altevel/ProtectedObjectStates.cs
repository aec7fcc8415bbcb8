/*
 * On every hit, swaps this object's sprite to match the remaining health of the ProtectedObject,
 * and deactivates DisabledObjects once the sprite leaves the first state. Awake looks up both
 * components on the same GameObject.
 */
using UnityEngine;

namespace Altevel
{
    public class ProtectedObjectStates : MonoBehaviour
    {
        private ProtectedObject protectedObject;
        [SerializeField] protected Sprite[] StateSprites;
        [SerializeField] protected GameObject[] DisabledObjects;

        protected SpriteRenderer SpriteRenderer;

        // Use this for initialization
        void Awake()
        {
            protectedObject = GetComponent<ProtectedObject>();
            protectedObject.DamageReceived += ProtectedObject_DamageReceived;
            this.SpriteRenderer = GetComponent<SpriteRenderer>();
        }

        private void ProtectedObject_DamageReceived(IDamageReceiver sender, IDamageDealer args0, float args1)
        {
            float healthNormalized = protectedObject.Health.ValueNormalized;

            // The fraction of health lost picks the sprite. With 4 sprites and half health, 3 ×
            // 0.5 = 1.5 truncates to index 1. Full health maps to index 0, and no health to the
            // last sprite.
            int index = (int) ((StateSprites.Length - 1)*(1f - healthNormalized));

            SpriteRenderer.sprite = StateSprites[index];

            // This code never switches the disabled objects back on.
            if (index > 0)
            {
                foreach (var disabled in DisabledObjects)
                {
                    disabled.SetActive(false);
                }
            }
        }
    }
}
