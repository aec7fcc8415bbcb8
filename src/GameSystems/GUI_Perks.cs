/*
 * Runs the in-game perk choice. When PerksManager reports a new perk, the selection button is
 * shown and clicked in code. ShowPerksButton then asks for candidate perks, labels the panels,
 * opens the popup and pauses time. SelectionButtonPressed applies the chosen perk from the same
 * supposedPerks array. It refills the panels while perks remain, otherwise closes the popup and
 * shows Afterpause. A player's death hides all three.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;
using Singleton;

namespace GameSystems
{
    /// <summary>Maintaines perks GUI ingame</summary>
    public class GUI_Perks : MonoBehaviour
    {
        /// <summary>Perks manager</summary>
        private PerksManager perksManager;
        [Header("GUI")]
		/// <summary>Button to show perks selection popup</summary>
        public GameObject PerkSelectionButton;
        /// <summary>Popup with perks to select</summary>
        public GameObject PerkSelectionPopup;
        /// <summary>Unpause panel.</summary>
        public Afterpause Afterpause;
        /// <summary> 3 панели со способностями.</summary>
        public GameObject[] PerkPanels;
        
        private PlayerComponent player;
        /// <summary>
        /// The last candidates from PrepareSupposedPerks; SelectionButtonPressed indexes into them,
        /// so ShowPerksButton must run first.
        /// </summary>
        private GameSystems.Effects.Perk[] supposedPerks;

        protected void Start()
        {
            this.perksManager = FindObjectOfType<PerksManager>();
            this.player = FindObjectOfType<PlayerComponent>();
            this.player.Killed += this.Player_Killed;
            this.perksManager.NewPerkAvailable += this.PerksManager_NewPerkAvailable;
        }

        private void PerksManager_NewPerkAvailable(PerksManager sender)
        {
            // A dead player gets no perk prompt.
            if (!this.player.IsAlive)
            {
                // return if player is dead
                return;
            }

            this.PerkSelectionButton.SetActive(true);
            // The click is simulated, so the button's own onClick handler opens the popup.
            this.PerkSelectionButton.GetComponent<Button>().OnPointerClick(
                new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }

        private void Player_Killed(IKillable sender, IDamageDealer args)
        {
            this.PerkSelectionButton.SetActive(false);
            this.PerkSelectionPopup.SetActive(false);
            this.Afterpause.Hide();
        }

        /// <summary>Show new perks selection popup</summary>
        public void ShowPerksButton()
        {
            this.supposedPerks = this.perksManager.PrepareSupposedPerks();
            this.PrepareGui(this.supposedPerks);
            this.PerkSelectionPopup.SetActive(true);
            Singleton<TimeManager>.Instance.SetPause();
        }

        private void PrepareGui(GameSystems.Effects.Perk[] supposedPerks)
        {
            // All panels are hidden first, so if fewer perks than panels come back, the extras
            // stay hidden.
            for (var i = 0; i < this.PerkPanels.Length; i++)
            {
                this.PerkPanels[i].SetActive(false);
            }

            // The candidate count must not exceed PerkPanels.Length. A null candidate still shows
            // its panel but leaves the old text.
            for (var i = 0; i < supposedPerks.Length; i++)
            {
                var supposedPerk = supposedPerks[i];
                this.PerkPanels[i].SetActive(true);
                Text perkText = this.PerkPanels[i].GetComponentsInChildren<Text>(true).FirstOrDefault();

                if (supposedPerk != null)
                {
                    perkText.text = supposedPerks[i].Name;
                    // Only positive values get a "+"; negatives carry their own minus sign. An
                    // Additive perk of 5 reads "Name +5" and a Percentage perk of -10 reads "Name
                    // -10%".
                    var prefix = supposedPerk.Magnitude > 0 ? "+" : string.Empty;
                    
                    switch (supposedPerk.ApplyingMode)
                    {
                        case GameSystems.Effects.ApplyingNumericMode.Additive:
                            perkText.text += " " + prefix + supposedPerks[i].Magnitude.ToString(CultureInfo.InvariantCulture);
                            break;
                        case GameSystems.Effects.ApplyingNumericMode.Percentage:
                            perkText.text += " " + prefix + supposedPerks[i].Magnitude.ToString(CultureInfo.InvariantCulture) + "%";
                            break;
                        default:
                            // Any other applying mode throws.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>Select perk from popup and continue game</summary>
        /// <param name="buttonIndex">index of selected perk in popup</param>
        public void SelectionButtonPressed(int buttonIndex)
        {
            this.perksManager.ApplyPerk(this.supposedPerks[buttonIndex]);
            // While more perks are available, the popup stays open with fresh candidates.
            if (this.perksManager.AvailablePerks > 0)
            {
                this.supposedPerks = this.perksManager.PrepareSupposedPerks();
                this.PrepareGui(this.supposedPerks);
            }
            else
            {
                this.PerkSelectionPopup.SetActive(false);
                this.Afterpause.Show();
            }
        }
    }
}
