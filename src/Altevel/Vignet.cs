/*
 * Flashes a screen vignet image towards TargetColor and back whenever the player takes positive
 * damage, and hides itself when the player dies. TintColor runs as a coroutine, and isActive keeps
 * a second flash from starting while one is still running. Both fades move a fixed fraction of the
 * remaining gap each frame and end once CompareColors finds every channel within ColorThreshold.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class Vignet : MonoBehaviour
    {
        private Player player;

        public float ShowTime;
        [Range(0, 1)]
        public float LerpSpeed = 0.2f;
        public float ColorThreshold = 0.01f;
        public Color TargetColor;
        public Image VignetImage;

        private bool isActive;

        void Start()
        {
            player = Singleton<Player>.Instance;
            player.DamageReceived += Player_DamageReceived;
	        player.Died += PlayerOnDied;
        }

	    private void PlayerOnDied(Player sender, IDamageDealer dealer)
	    {
		    gameObject.SetActive(false);
	    }

        private void Player_DamageReceived(IDamageReceiver sender, IDamageDealer dealer, float amount)
        {
            if (amount <= 0)
            {
                return;
            }
            ShowBloodyVignet();
        }

        private void ShowBloodyVignet()
        {
            if (isActive)
            {
                return;
            }
            // StartCoroutine cannot run on an inactive object, so flashes are skipped while it is
            // hidden.
            if (gameObject.activeSelf)
            {
                StartCoroutine(TintColor());
            }
        }

        IEnumerator TintColor()
        {
            isActive = true;
            // Only red, green and blue are tinted, because the target takes the image's current
            // alpha.
            TargetColor.a = VignetImage.color.a;
            // The starting color is kept so the second loop can fade back to it.
            var baseColor = VignetImage.color;

            while (true)
            {
                // With LerpSpeed 0.2 each frame closes 20% of the gap, so a channel difference of
                // 1 drops below 0.01 after 21 frames (0.8^21 ≈ 0.009).
                VignetImage.color = Color.Lerp(VignetImage.color, TargetColor, LerpSpeed);
                if (CompareColors(VignetImage.color, TargetColor))
                {
                    break;
                }
                yield return null;
            }

            while (true)
            {
                VignetImage.color = Color.Lerp(VignetImage.color, baseColor, LerpSpeed);
                if (CompareColors(VignetImage.color, baseColor))
                {
                    break;
                }
                yield return null;
            }

            isActive = false;
        }

        public bool CompareColors(Color c1, Color c2)
        {
           // A difference equal to the threshold still counts as a match.
           if (Mathf.Abs(c1.r -  c2.r) > ColorThreshold)
           {
               return false;
           }
           if (Mathf.Abs(c1.g - c2.g) > ColorThreshold)
            {
                return false;
            }
           if (Mathf.Abs(c1.b - c2.b) > ColorThreshold)
            {
                return false;
            }
           if (Mathf.Abs(c1.a - c2.a) > ColorThreshold)
            {
                return false;
            }
            return true;
        }
    }
}
