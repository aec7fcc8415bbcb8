/*
 * Singleton popup, marked with a SingletonPrefab attribute, that opens its own GameObject through
 * WindowManager on Show.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]MissionLosePopup")]
    public class MissionLosePopup : Singleton<MissionLosePopup>
    {
        public void Show()
        {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
