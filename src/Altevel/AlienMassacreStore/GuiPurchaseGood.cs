/*
 * Purchase widget for a single good that adds an owned count to GuiPurchase's price label. The
 * count is written as prefix plus balance, for example "x3", and is refreshed whenever this good's
 * balance changes.
 */
using System;
using Soomla.Store;
using Altevel;

using Text = UnityEngine.UI.Text;
using Object = UnityEngine.Object;

namespace Altevel.AlienMassacreStore {
    public class GuiPurchaseGood : GuiPurchase {
        public Text GuiCurrentCount;
        public string GuiCurrentCurrentPrefix = "x";

        protected override void Awake() {
            base.Awake();

            if (GuiCurrentCount == null) {
                GuiCurrentCount = this.GetComponentInChildrenByName<Text>("Count", true, true);
            }
        }

        protected override void Start() {
            base.Start();
            UpdateGuiCurrentCount(Item.GetBalance());
        }

        /// <summary>
        /// Replaces the base refresh, but the base event handler has already called UpdateGui
        /// before dispatching here, so the price still updates.
        /// </summary>
        protected override void OnThisGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            UpdateGuiCurrentCount(resultAmount);
        }

        private void UpdateGuiCurrentCount(int amount) {
            if (GuiCurrentCount == null) {
                return;
            }
            GuiCurrentCount.text = GuiCurrentCurrentPrefix + amount;
        }

        /// <summary>
        /// Hides rather than overrides GuiPurchase.Buy. It routes the purchase through the
        /// GuiPurchasesController found on this object or an ancestor, which must exist.
        /// </summary>
        public void Buy() {
            GuiPurchasesController controller = GetComponentInParent<GuiPurchasesController>();
            controller.Buy(this.PurchaseId);
        }
    }
}
