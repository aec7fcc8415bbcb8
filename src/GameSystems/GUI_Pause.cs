/*
 * Lets Escape toggle pause through the same buttons a player taps.
 */
using UnityEngine;
using Singleton;

namespace GameSystems
{
	public class GUI_Pause : MonoBehaviour
	{
		public GameObject PausePopup;
		public GameObject SettingsMenu;
        public UnityEngine.UI.Button PauseButton;
        public UnityEngine.UI.Button ReturnButton;
		
		/// <summary>Поставить на паузу</summary>
		public void SetPause()
		{
			Singleton<TimeManager>.Instance.SetPause();
		}

        private void Update()
        {
            // Escape fires on key release. It simulates a pointer click on ReturnButton when
            // paused and on PauseButton otherwise, so the buttons' own onClick handlers do the
            // work.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (Singleton<TimeManager>.Instance.IsPaused)
                {
                    this.ReturnButton.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                }
                else
                {
                    this.PauseButton.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                }
            }
        }
	}
}
