/*
 * Show keeps the caller's callback and opens the popup through WindowManager. Buy only starts the
 * purchase, and the popup closes when the Store reports that this item was bought, or when Decline
 * is chosen.
 */
using System;
using Altevel.AlienMassacreStore;
using Soomla.Store;

namespace Altevel
{
    /// <summary>
    /// Offers a small pack of hard currency when the player has too little. The callback learns
    /// whether the pack was bought (true) or the offer declined (false).
    /// </summary>
    [SingletonPrefab("[Popup]BuySmallPack")]
    public class BuySmallPackPopup : Singleton<BuySmallPackPopup>
    {
        public string PurchaseId;

        private Action<bool> bought;

        protected virtual void Start()
        {
            // Subscribing in Start ties the popup to the Store singleton for its whole lifetime.
            Singleton<Store>.Instance.ItemPurchased += Store_ItemPurchased;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Checked so that Instance is not asked for when no Store exists.
            if (Singleton<Store>.IsExist())
            {
                Singleton<Store>.Instance.ItemPurchased -= Store_ItemPurchased;
            }
        }

        public void Show(Action<bool> bought)
        {
            this.bought = bought;
            Singleton<WindowManager>.Instance.Show(gameObject);
        }

        public void Buy()
        {
            // The popup does not close here: it waits for ItemPurchased, so a purchase the player
            // cannot afford leaves it open.
            Singleton<Store>.Instance.BuyItem(PurchaseId);
        }

        public void Decline()
        {
            Close(false);
        }

        private void Store_ItemPurchased(PurchasableVirtualItem item, string payload)
        {
            // The activeSelf check means a purchase of the same item while the popup is hidden
            // does not call the callback.
            if (item.ItemId == PurchaseId && gameObject.activeSelf)
            {
                Close(true);
            }
        }

        private void Close(bool isBought)
        {
            Singleton<WindowManager>.Instance.Hide(gameObject);
            if (bought != null)
            {
                bought(isBought);
            }
        }
    }
}
