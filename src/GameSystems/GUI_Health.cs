/*
 * Keeps a health bar's fill equal to the player's normalized health and updates it on each
 * ValueChanged event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Health : MonoBehaviour
    {
        private PlayerComponent player;

		public Image HealthBar;

        public void Start()
        {
            this.player = FindObjectOfType<PlayerComponent>();
            this.player.Health.ValueChanged += this.Health_ValueChanged;

            // The fill is set once here so the bar is right before any change event arrives.
            this.HealthBar.fillAmount = this.player.Health.ValueNormalized;
        }

        private void Health_ValueChanged(LimitedValue<float> sender, float args)
        {
            this.UpdateHealthBar();
        }

        private void UpdateHealthBar()
        {
            this.HealthBar.fillAmount = this.player.Health.ValueNormalized;
        }
    }
}
