/*
 * Listens for the player's bonus pickups and places each timed bonus into the first free GUI_Bonus
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Altevel
{
	public class GUI_BonusesController : MonoBehaviour
	{
		Player player;

		public List<GUI_Bonus> BonusPanels;

		protected virtual void Start()
		{
			player = FindObjectOfType<Player>();
			player.BonusPicked += PlayerOnBonusPicked;
		}

		void PlayerOnBonusPicked(Player sender, IBonus bonus, bool contains)
		{
			// уже взятый бонус показываем повторно только для кислоты
			if (contains)
			{
				if (bonus.GetName() != "Acid")
				{
					return;
				}
			}

			ShowPanel(bonus);
		}

		void ShowPanel(IBonus bonus)
		{
            GameObject go = bonus.gameObject;
            TimedActivator bonusDur = go.GetComponent<TimedActivator>();
			GUIContainer uiContainer = go.GetComponent<GUIContainer>();

			// A bonus gets no panel unless its object carries both a TimedActivator and a
			// GUIContainer.
			if (bonusDur == null || uiContainer == null)
				return;

			// When every panel is busy, the bonus is simply not shown.
			var freePanel = BonusPanels.FirstOrDefault(x => x.IsFree);
			if (freePanel)
			{

				freePanel.ActivateBonus(bonus, bonusDur, uiContainer);
			}
		}
	}
}
