/*
 * Purchase widget for a pack, either a SingleUsePackVG or a VirtualCurrencyPack. On top of the
 * price, it shows the pack size as prefix plus amount and the balance of the single item the pack
 * delivers. For example, a 5-unit pack of a good the player holds 3 of shows "+5" and "x3". The
 * pack size is rewritten when the pack's own balance changes, and the held count whenever a
 * good-balance event names the single item.
 */
using System;
using Soomla.Store;
using Altevel;

using Text = UnityEngine.UI.Text;
using Object = UnityEngine.Object;

namespace Altevel {
    public class GuiPurchasePack : GuiPurchase {
        public Text GuiPackCount;
        public string GuiPackCountPrefix = "+";
        public Text GuiCurrentCount;
        public string GuiCurrentCountPrefix = "x";

        private VirtualItem singleItem;
        public VirtualItem SingleItem {
            // Resolved lazily from the pack's GoodItemId or CurrencyItemId and cached once found.
            // An Item of any other type throws ArgumentException on first access, which Start
            // triggers.
            get {
                if (singleItem == null) {
                    if (this.IsGoodsPack()) {
                        SingleUsePackVG item = (SingleUsePackVG)Item;
                        singleItem = StoreInfo.GetItemByItemId(item.GoodItemId);
                    }
                    else if (this.IsCurrencyPack()) {
                        VirtualCurrencyPack pack = (VirtualCurrencyPack)Item;
                        singleItem = StoreInfo.GetItemByItemId(pack.CurrencyItemId);
                    }
                    else {
                        throw new ArgumentException("Cant find single item assotiated with pack " + Item.ItemId);
                    }
                }
                return singleItem;
            }
        }

        protected override void Awake() {
            base.Awake();

            if (GuiPackCount == null) {
                GuiPackCount = this.GetComponentInChildrenByName<Text>("PackCount", true, true);
            }
            if (GuiCurrentCount == null) {
                GuiCurrentCount = this.GetComponentInChildrenByName<Text>("Count", true, true);
            }
        }

        protected override void Start() {
            base.Start();
            UpdateGuiPackCount();
            UpdateGuiCurrentCount(SingleItem.GetBalance());
        }

        /// <summary>
        /// Reads GoodAmount or CurrencyAmount, the fixed count one purchase delivers rather than a
        /// balance. Other item types throw.
        /// </summary>
        public int GetPackAmount() {
            if (IsGoodsPack()) {
                return ((SingleUsePackVG) Item).GoodAmount;
            }
            if (IsCurrencyPack()) {
                return ((VirtualCurrencyPack) Item).CurrencyAmount;
            }
            throw new ArgumentException("Cant convert pack to known type!", "Item");
        }

        public int GetCurrentAmount() {
            return SingleItem.GetBalance();
        }

        protected override void OnAnyGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            base.OnAnyGoodBalanceChanged(vg, resultAmount, changeAmount);

            // OnGoodBalanceChanged delivers VirtualGood objects, so after Start the held count
            // follows the single item only when that item is a good. A currency pack's count stays
            // at the value set in Start.
            if (vg.ItemId != SingleItem.ItemId) {
                return;
            }

            UpdateGuiCurrentCount(resultAmount);
        }

        /// <summary>
        /// Replaces the base refresh. The price was already updated by the base handler, and the
        /// pack size does not depend on the balance.
        /// </summary>
        protected override void OnThisGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            UpdateGuiPackCount();
        }

        private void UpdateGuiPackCount() {
            if (GuiPackCount == null) {
                return;
            }

            GuiPackCount.text = GuiPackCountPrefix + GetPackAmount();
        }

        private void UpdateGuiCurrentCount(int amount) {
            if (GuiCurrentCount == null) {
                return;
            }
            GuiCurrentCount.text = GuiCurrentCountPrefix + amount;
        }
    }
}
