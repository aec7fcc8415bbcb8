/*
 * Shows, once in Start, the balance of the LifetimeVG whose item ID is Id. The lookup uses as, so
 * an item of another type yields null and GetBalance then throws.
 */
using Soomla.Store;
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine.UI;
using UnityEngine;

namespace Altevel {
    public class GuiLtvgInfo : AutocacheBehaviour<Text> {
        
        public string Id;

        private LifetimeVG vg;

        private void Start() {
            vg = StoreInfo.GetItemByItemId(Id) as LifetimeVG;
            cachedComponent.text = vg.GetBalance().ToString();
        }

        private void Update() {
            
        }
    }
}
