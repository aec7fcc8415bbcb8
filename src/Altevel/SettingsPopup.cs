/*
 * Singleton popup whose Show opens its own GameObject through WindowManager.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]Settings")]
    public class SettingsPopup : Singleton<SettingsPopup>
    {
        public void Show()
        {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
