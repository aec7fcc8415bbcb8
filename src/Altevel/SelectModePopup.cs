/*
 * Singleton popup whose Show opens its own GameObject through WindowManager.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]SelectMode")]
    public class SelectModePopup : Singleton<SelectModePopup>
    {
        public void Show()
        {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
