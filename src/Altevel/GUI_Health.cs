/*
 * Keeps a health bar's fill equal to the player's normalized health. The fill is set once in Start
 * and again on each ValueChanged event of the player's Health.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_Health : MonoBehaviour
	{
		Player player;
		public Image HealthBar;

		public void Start()
		{
			player = FindObjectOfType<Player>();

			player.Health.ValueChanged += Health_ValueChanged;

			HealthBar.fillAmount = player.Health.NormalizedValue;
		}

		void Health_ValueChanged(ChangableParameterF parameter, float args)
		{
			UpdateHealthBar();
		}

		void UpdateHealthBar()
		{
			HealthBar.fillAmount = player.Health.NormalizedValue;
		}
	}
}
