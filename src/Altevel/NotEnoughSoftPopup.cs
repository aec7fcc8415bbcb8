/*
 * Singleton popup that stores the id given to Show in CurrentPurchaseId before opening through
 * WindowManager, so the value is already set once the popup opens.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]NotEnoughSoft")]
    public class NotEnoughSoftPopup : Singleton<NotEnoughSoftPopup>
    {
        [HideInInspector]
        public string CurrentPurchaseId;

        public void Show(string id)
        {
            this.CurrentPurchaseId = id;
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
