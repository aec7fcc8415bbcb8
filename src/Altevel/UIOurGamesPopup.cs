/*
 * Carousel popup over the UIGamePreview children found at Awake. It shows one preview's sprite at
 * a time, with Next and Previous buttons that wrap around unless IsNotCyclic is set. Clicking the
 * image opens the store page of the preview whose sprite is displayed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class UIOurGamesPopup : MonoBehaviour
    {
        public Image GameImage;
        public Button GameButton;

        public Button NextButton;
        public Button PreviousButton;

        private UIGamePreview[] previews;

        /// <summary>
        /// When true, the ends do not wrap. SetSprite hides the button that would step past the
        /// first or last preview, which keeps the index in range.
        /// </summary>
        public bool IsNotCyclic = false;

        private int current;

        private void Awake()
        {
            this.previews = GetComponentsInChildren<UIGamePreview>();

            this.NextButton.onClick.AddListener(this.NextClick);
            this.PreviousButton.onClick.AddListener(this.PreviousClick);
            this.GameButton.onClick.AddListener(this.OpenReference);

            // Shows index 0 at start, so at least one UIGamePreview child must exist.
            this.SetSprite(this.current);
        }

        private void NextClick()
        {
            this.current++;
            if (!this.IsNotCyclic && this.current == this.previews.Length)
            {
                this.current = 0;
            }

            this.SetSprite(this.current);
        }

        private void PreviousClick()
        {
            this.current--;
            if (!this.IsNotCyclic && this.current == -1)
            {
                this.current = this.previews.Length - 1;
            }

            this.SetSprite(this.current);
        }

        private void SetSprite(int index)
        {
            this.GameImage.sprite = this.previews[index].GameSprite;

            if (this.IsNotCyclic)
            {
                this.PreviousButton.gameObject.SetActive(index != 0);
                this.NextButton.gameObject.SetActive(index != this.previews.Length - 1);
            }
        }

        private void OpenReference()
        {
            // The game is found by comparing sprites, so previews that share a sprite resolve to
            // the first one. First throws if no sprite matches.
            UIGamePreview game = this.previews.Where(uiGamePreview => uiGamePreview.GameSprite == this.GameImage.sprite).First();

            // A preview whose BundleId equals the company name opens the developer page instead of
            // an app page.
            if (game.BundleId == Application.companyName)
            {
                AboutUs.OpenCompanyPage(Application.companyName);
            }
            else
            {
                AboutUs.OpenBundlePage(game.BundleId);
            }
        }
    }
}
