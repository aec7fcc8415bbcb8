/*
 * Purchase widget for a lifetime good that shows a Lock image while the item's balance is zero and
 * hides it once the item is owned.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel {
    public class GuiPurchaseLtvg : GuiPurchase {
        public Image Lock;

        protected override void Awake() {
            base.Awake();

            if (Lock == null) {
                Lock = this.GetComponentInChildrenByName<Image>("Lock", true, true);
            }
        }

        protected override void Start() {
            base.Start();
            // The lock shows when the balance is not above zero, so a balance of 0 gives a visible
            // lock and 1 hides it.
            this.SetLockState(this.IsAlreadyOpen() == false);
        }

        private bool IsAlreadyOpen() {
            bool result = Item.GetBalance() > 0;
            return result;
        }

        /// <summary>
        /// Any balance change of this item hides the lock, and resultAmount is not consulted. This
        /// replaces the base refresh, but the base handler has already called UpdateGui.
        /// </summary>
        protected override void OnThisGoodBalanceChanged(VirtualGood vg, int resultAmount, int changeAmount) {
            SetLockState(false);
        }

        private void SetLockState(bool isEnabled) {
            if (Lock == null) {
                return;
            }
            Lock.gameObject.SetActive(isEnabled);
        }
    }
}
