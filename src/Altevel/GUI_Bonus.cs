/*
 * One on-screen bonus slot. ActivateBonus binds it to a bonus, that bonus's timer and its icon,
 * shows the slot and starts a coroutine. Every 0.15 s the coroutine copies the timer's normalized
 * elapsed time into the bar. When that value reaches zero or the timer's object goes inactive, the
 * slot hides and clears its references, so IsFree reports it available again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Altevel
{
	public class GUI_Bonus : MonoBehaviour
	{
		public Image BonusImage;
		public Image BonusBar;

		GUIContainer uiContainer;
		TimedActivator activator;

		public IBonus Bonus
		{
			get;
			private set;
		}

		public bool IsFree
		{
			get { return Bonus == null; }
		}

		public void ActivateBonus(IBonus activatedBonus, TimedActivator activator, GUIContainer container)
		{
			Bonus = activatedBonus;
			uiContainer = container;
			this.activator = activator;
			BonusImage.sprite = uiContainer.IcoUI;
			gameObject.SetActive(true);
			StartCoroutine(LifecicleCoroutine());
		}

		IEnumerator LifecicleCoroutine()
		{
			var wait = new WaitForSeconds(0.15f);

			while (true)
			{
				var t = activator.ElapsedTimeNormalized;
				if (t <= 0 || !activator.gameObject.activeSelf)
				{
					gameObject.SetActive(false);
					HidePanel();
					yield break;
				}

				BonusBar.fillAmount = t;
				yield return wait;
			}
		}

		void HidePanel()
		{
			Bonus = null;
			uiContainer = null;
			activator = null;
			gameObject.SetActive(false);
		}
	}
}
