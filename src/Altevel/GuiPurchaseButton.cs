/*
 * Button that, in Awake, appends the Store price of PurchaseID on a new line after its first child
 * Text, so "Shield" becomes "Shield\r\n$0.99". On click it buys the item unless a swipe is
 * supposed.
 */
using Altevel;
using Soomla.Store;
using UnityEngine.UI;
using Altevel.AlienMassacreStore;

namespace Altevel {
    public class GuiPurchaseButton : AutocacheButton {
        public string PurchaseID;

        protected override void Awake() {
            base.Awake();
            Text text = GetComponentInChildren<Text>();
            string price = Store.Instance.GetPrice(PurchaseID);

            text.text = text.text + "\r\n" + price;
        }

        /// <summary>
        /// Unlike GuiMarketPurchaseButton, this makes no affordability check before Store.BuyItem.
        /// </summary>
        protected override void OnButtonClick() {
            if (Swipe.Instance.IsSwipeSupposed()) {
                return;
            }
            Store.Instance.BuyItem(PurchaseID);
        }
    }
}
