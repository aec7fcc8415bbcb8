/*
 * Each frame, maps the player's pickups that have both a TimedActivator and a GUIContainer onto
 * BonusPanels in order. It shows each one's icon and elapsed-time fill and hides the panels left
 * over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    /// <summary>Класс для управления GUI бонусов</summary>
    public class GUI_BonusesController : MonoBehaviour
    {
        private PlayerComponent player;
        public List<GUI_Bonus> BonusPanels;

        protected virtual void Start()
        {
            // The player is looked up once and reused every frame.
            this.player = FindObjectOfType<PlayerComponent>();
        }

        protected virtual void Update()
        {
            List<IPlayerActivatable> pickups = player.Pickups;
            int bonusPanelsCounter = 0;

            foreach (IPlayerActivatable pickup in pickups)
            {
                GameObject pickupGameObj = pickup.gameObject;
                TimedActivator timedActivator = pickupGameObj.GetComponent<TimedActivator>();

                if(timedActivator == null)
                {
                    continue;
                }

                GUIContainer cont = pickupGameObj.GetComponent<GUIContainer>();
                if(cont == null)
                {
                    continue;
                }
                // Panels are reassigned by position each frame, so BonusPanels must have at least
                // as many entries as timed pickups with icons at once. A panel may switch bonuses
                // when an earlier one ends.
                GUI_Bonus guiBonus = this.BonusPanels[bonusPanelsCounter];
                if (!guiBonus.gameObject.activeSelf)
                {
                    guiBonus.gameObject.SetActive(true);
                }
                guiBonus.BonusImage.sprite = cont.IcoUI;
                guiBonus.BonusBar.fillAmount = timedActivator.ElapsedTimeNormalized;
                ++bonusPanelsCounter;
            }

            // Any panel past the last used index is hidden, including all of them when no timed
            // pickup remains.
            for (int i = bonusPanelsCounter; i < this.BonusPanels.Count; i++)
            {
                if (BonusPanels[i].gameObject.activeSelf)
                {
                    BonusPanels[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
