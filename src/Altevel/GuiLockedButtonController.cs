/*
 * Keeps a locked-skin button visible only while the selected skin is not yet opened. It
 * re-evaluates on each skin selection change. It also hides the button when a purchased item's
 * ItemId equals the selected skin's MarketId.
 */
using Soomla.Store;
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine.UI;

namespace Altevel {
    public class GuiLockedButtonController : AutocacheBehaviour<Button> {
        protected virtual void Awake() {
            SkinSelection.Instance.SelectedChanged += SelectedChanged;
            Store.Instance.ItemPurchased += Instance_ItemPurchased;
            
            // Applies the current selection immediately, since no change event has fired yet.
            SelectedChanged(SkinSelection.Instance.SelectedSkin);
        }

        private void Instance_ItemPurchased(PurchasableVirtualItem arg1, string arg2) {
            SkinData data = SkinManager.Instance.GetData(SkinSelection.Instance.SelectedSkin);
            string marketId = data.MarketId;

            if (arg1.ItemId == marketId) {
                this.cachedComponent.gameObject.SetActive(false);
            }
        }

        private void SelectedChanged(ESkinType obj) {
            bool isOpen = SkinManager.Instance.IsSkinOpened(obj);
            this.cachedComponent.gameObject.SetActive(!isOpen);
        }

        public void OnDestroy() {
            // The Store subscription is removed only while the Store singleton still exists.
            if (SingletonUtils.IsExist<Store>()) {
                Store.Instance.ItemPurchased -= Instance_ItemPurchased;
            }
        }
    }
}
