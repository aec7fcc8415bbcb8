/*
 * Singleton popup whose Show opens its own GameObject through WindowManager.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]OurGames")]
    public class OurGamesPopup : Singleton<OurGamesPopup>
    {
        public void Show()
        {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
    }
}
