using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    /// <summary>
    /// The unpause panel: counts down in real time while the game stays paused, then resumes the
    /// game and hides itself.
    /// </summary>
    public class Afterpause : MonoBehaviour
    {
        public int Seconds = 3;
        public Text CountdownText;

        public void Show()
        {
            gameObject.SetActive(true);
            StartCoroutine(Countdown());
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private IEnumerator Countdown()
        {
            for (int i = Seconds; i > 0; i--)
            {
                CountdownText.text = i.ToString();
                yield return new WaitForSecondsRealtime(1);
            }
            Singleton<TimeManager>.Instance.ResetPause();
            Hide();
        }
    }
}
