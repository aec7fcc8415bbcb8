/*
 * Base widget for a purchasable Soomla item identified by PurchaseId. It shows a prefixed price,
 * colored when unaffordable, and re-renders it on every good-balance event between Start and
 * OnDestroy. It also exposes type checks and a guarded Buy. Subclasses hook
 * OnAnyGoodBalanceChanged for every event and OnThisGoodBalanceChanged for events about this item.
 */
using Soomla.Store;
using Altevel;
using UnityEngine;
using UnityEngine.UI;

using Color = UnityEngine.Color;

namespace Altevel {
    public class GuiPurchase : MonoBehaviour {
        public string PurchaseId;
        public Text GuiPrice;
        public string GuiPricePrefix = "Buy for";
        public string GuiPostfix = string.Empty;
        public Color32 NotEnoughtMoneyColor = new Color32(255, 0, 0, 255);

        private VirtualItem item;
        /// <summary>
        /// Looked up lazily and cached. A null result is not cached, so a missing ID is looked up
        /// again on every access.
        /// </summary>
        public VirtualItem Item {
            get {
                if (item == null) {
                    item = StoreInfo.GetItemByItemId(PurchaseId);
                }
                return item;
            }
        }

        public PurchasableVirtualItem PurchasableItem {
            get {
                // A direct cast, so this throws InvalidCastException if the item is not a
                // PurchasableVirtualItem.
                return (PurchasableVirtualItem)Item;
            }
        }

        /// <summary>
        /// Runs before Start, so a Price child found here is already in place when Start first
        /// renders the text.
        /// </summary>
        protected virtual void Awake() {
            if (this.GuiPrice == null) {
                this.GuiPrice = this.GetComponentInChildrenByName<Text>("Price", true, true);
            }
        }

        protected virtual void Start() {
            UpdateGui();
            StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
        }

        protected virtual void OnDestroy() {
            StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
        }

        private void UpdateGui() {
            if (GuiPrice == null) {
                return;
            }

            var virtualItem = (PurchasableVirtualItem)Item;
            // The text is GuiPricePrefix + price + GuiPostfix with no spaces added, so the
            // defaults and a price of "100" give "Buy for100".
            string price = virtualItem.PurchaseType.GetPrice();
            // An unaffordable price is wrapped by Colorize in NotEnoughtMoneyColor, which is red
            // by default.
            price = virtualItem.PurchaseType.CanAfford() ? price : price.Colorize(NotEnoughtMoneyColor);
            GuiPrice.text = GuiPricePrefix + price + GuiPostfix;
        }

        /// <summary>
        /// These checks test the runtime type of Item, so subclasses also pass; for example, an
        /// item deriving from LifetimeVG passes IsLifetimeVG.
        /// </summary>
        public bool IsCurrency() {
            return Item is VirtualCurrency;
        }

        public bool IsGood() {
            return Item is SingleUseVG;
        }

        public bool IsCurrencyPack() {
            return Item is VirtualCurrencyPack;
        }


        public bool IsGoodsPack() {
            return Item is SingleUsePackVG;
        }

        public bool IsLifetimeVG() {
            return Item is LifetimeVG;
        }

        public void Buy() {
            // An unaffordable purchase returns without any feedback.
            if (!PurchasableItem.CanAfford()) {
                return;
            }
            StoreInventory.BuyItem(PurchasableItem.ItemId);
        }

        private void OnGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            // Every good change refreshes the price first and is then passed to
            // OnAnyGoodBalanceChanged. Only a change to the good whose ID equals PurchaseId
            // reaches OnThisGoodBalanceChanged.
            UpdateGui();
            OnAnyGoodBalanceChanged(vg, resultAmount, changeAmount);
            if (vg.ID != PurchaseId) {
                return;
            }
            OnThisGoodBalanceChanged(vg, resultAmount, changeAmount);
        }

        protected virtual void OnAnyGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) { }
        /// <summary>
        /// The default refreshes the price a second time. Overrides that skip UpdateGui still get
        /// the refresh from the handler above.
        /// </summary>
        protected virtual void OnThisGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            UpdateGui();
        }
    }
}
