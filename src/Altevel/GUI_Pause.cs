/*
 * Makes releasing Escape act like the on-screen buttons. While paused it simulates a click on
 * ReturnButton; otherwise it simulates a click on PauseButton, so the buttons' own listeners do
 * the work. SetPause pauses through TimeManager directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Altevel
{
	public class GUI_Pause : MonoBehaviour
	{
		public GameObject PausePopup;
		public GameObject SettingsMenu;
		public Button PauseButton;
		public Button ReturnButton;

		public void SetPause()
		{
			Singleton<TimeManager>.Instance.SetPause();
		}

		void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (Singleton<TimeManager>.Instance.IsPaused)
				{
					// return button actions
					ReturnButton.OnPointerClick(new PointerEventData(EventSystem.current));
				}
				else
				{
					// pause button actions
					PauseButton.OnPointerClick(new PointerEventData(EventSystem.current));
				}
			}
		}
	}
}
