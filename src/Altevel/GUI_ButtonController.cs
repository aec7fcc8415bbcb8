/*
 * Switches a button between three looks by toggling two overlay objects: both hidden, only the
 * not-enough-progress one shown, or only the coming-soon one shown.
 */
using UnityEngine;

namespace Altevel
{
	public class GUI_ButtonController : MonoBehaviour
	{
		public GameObject ComingSoon;
		public GameObject NotEnoughProgress;

		public void ShowActiveButton()
		{
			ComingSoon.SetActive(false);
			NotEnoughProgress.SetActive(false);
		}

		public void ShowNotEnoughProgress()
		{
			ComingSoon.SetActive(false);
			NotEnoughProgress.SetActive(true);
		}

		public void ShowComingSoon()
		{
			ComingSoon.SetActive(true);
			NotEnoughProgress.SetActive(false);
		}
	}
}
