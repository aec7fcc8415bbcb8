/*
 * Button that opens the StorePopup singleton on the page set in its StorePage field.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiStorePopupCaller : AutocacheButton
    {
        public StorePage StorePage;

        protected override void OnButtonClick()
        {
            Singleton<StorePopup>.Instance.ShowStore(StorePage);
        }
    }
}
