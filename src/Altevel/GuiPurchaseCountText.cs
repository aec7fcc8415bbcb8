/*
 * Rewrites a cached Text with the Store purchase amount for PurchaseId each time the object is
 * enabled. Changes made while it stays enabled are not shown.
 */
using Altevel;
using Soomla.Store;
using UnityEngine.UI;
using Altevel.AlienMassacreStore;
using UnityEngine;

namespace Altevel {
    public class GuiPurchaseCountText : AutocacheBehaviour<Text> {
        public string PurchaseId;

        private void OnEnable() {
            cachedComponent.text = Store.Instance.GetPurchaseAmount(PurchaseId).ToString();
        }
    }
}
