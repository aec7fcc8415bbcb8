/*
 * Singleton popup whose Show opens its own GameObject through WindowManager.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]PlayServices")]
    public class PlayServicesPopup : Singleton<PlayServicesPopup>
    {
        public void Show() {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
