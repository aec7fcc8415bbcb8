/*
 * Button that buys the item MarketID when it is affordable and otherwise opens the matching
 * not-enough-currency popup.
 */
using System;
using Soomla.Store;
using Altevel;
using Altevel.AlienMassacreStore;

namespace Altevel {
    public class GuiMarketPurchaseButton : AutocacheButton {
        public string MarketID;
        
        protected override void OnButtonClick() {
            // Clicks are ignored while Swipe reports a supposed swipe.
            if (Swipe.Instance.IsSwipeSupposed()) {
                return;
            }

            if (Store.Instance.CanAfford(MarketID)) {
                Store.Instance.BuyItem(MarketID);
                return;
            }

            TypeOfCurrency currency = Store.Instance.GetPurchaseCurrency(MarketID);
            // A soft-currency shortfall opens a popup told which item was wanted, and a
            // hard-currency shortfall opens its popup without it. Real-money items show nothing,
            // and any other value throws.
            switch (currency) {
                case TypeOfCurrency.Soft:
                    NotEnoughSoftPopup.Instance.Show(MarketID);
                    break;
                case TypeOfCurrency.Hard:
                    NotEnoughHardPopup.Instance.Show();
                    break;
                case TypeOfCurrency.Real:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
