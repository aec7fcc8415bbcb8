/*
 * Counts a bonus down on a fill bar and deactivates itself when time runs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Bonus : MonoBehaviour
    {
        public Image BonusImage;
        public Image BonusBar;

        float totalDuration = 0f;
        float currentDuration = 0f;
        float rate = 0.1f;

        public void ActivateBonus(Sprite image, float duration)
        {
            this.totalDuration = duration;            
            BonusImage.sprite = image;
            StartCoroutine(DurationCoroutine());
        }

        public IEnumerator DurationCoroutine()
        {
            this.currentDuration = this.totalDuration;

            // The bar steps every 0.1 seconds of scaled time. A duration of 1 gives about 10 steps
            // from full to empty. A duration of zero or less skips the loop and hides the panel at
            // once.
            while (this.currentDuration > 0)
            {
                yield return new WaitForSeconds(this.rate);
                this.currentDuration -= this.rate;
                this.BonusBar.fillAmount = this.currentDuration / this.totalDuration;
            }
            gameObject.SetActive(false);
        }
    }
}
