/*
 * Grants premium after a purchase. Only items whose purchase type is PurchaseWithMarket, Soomla's
 * market purchase, trigger it; items bought with virtual currency do not. It subscribes in Start
 * and unsubscribes in OnDestroy while the Store exists.
 */
namespace Altevel
{
    using Altevel.AlienMassacreStore;
    using Soomla.Store;
    using UnityEngine;

    public class PremiumListener : MonoBehaviour
    {
        public void Start()
        {
            Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased += this.ItemPurchased;
        }

        private void ItemPurchased(PurchasableVirtualItem item, string arg2)
        {
            if (item.PurchaseType is PurchaseWithMarket)
            {
                Singleton<PremiumProvider>.Instance.ReceivePremium();
            }
        }

        private void OnDestroy()
        {
            if (Singleton<Altevel.AlienMassacreStore.Store>.IsExist())
            {
                Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased -= this.ItemPurchased;
            }
        }
    }
}
