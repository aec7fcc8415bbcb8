/*
 * Singleton popup whose Show opens its own GameObject through WindowManager.
 */
using UnityEngine;

namespace Altevel {
	[SingletonPrefab ("[Popup]SelectPlayMode")]
	public class SelectPlayModePopup : Singleton<SelectPlayModePopup> {
		public void Show(string id)
		{
            Singleton<WindowManager>.Instance.Show(this.gameObject);
        }
	}
}
