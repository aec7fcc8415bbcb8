/*
 * Measures frame rate and writes it to a text label. Update counts frames into two counters, which
 * are turned into averages every 1 and every 5 seconds. After 10 seconds, ShowFPS prints the
 * instant value, the 1-second average and a combined value every half second.
 */
using UnityEngine;

namespace PerformanceTest
{
    public class FpsMeter : MonoBehaviour
    {
        private int frames1 = 0;
        private float prevTime1 = 0;

        private int frames5 = 0;
        private float prevTime5 = 0;

        private float AverageFPS1 = 0f;
        private float AverageFPS5 = 0f;

        public UnityEngine.UI.Text OutputText;

        public void SwitchState()
        {
            OutputText.enabled = !OutputText.enabled;
        }

        public void Start()
        {
            InvokeRepeating("CalculateAverageFPS1", 1, 1);
            InvokeRepeating("CalculateAverageFPS5", 5, 5);
            // The first output comes at 10 seconds, after both averages have been computed.
            InvokeRepeating("ShowFPS", 10, 0.5f);
        }

        private void ShowFPS()
        {
            OutputText.text = string.Format("{0}:{1}:{2}", GetInstantFPS(), GetAverageFPS1(), GetSmartFPS());
        }

        void Update()
        {
            frames1++;
            frames5++;
        }

        void CalculateAverageFPS1()
        {
	        // For example, 58 frames in 1.0 seconds gives 58; the counter then restarts from the
	        // current time.
	        AverageFPS1 = Mathf.RoundToInt(frames1/(Time.time - prevTime1));
            frames1 = 0;
            prevTime1 = Time.time;
        }
        void CalculateAverageFPS5()
        {
            AverageFPS5 = Mathf.RoundToInt(frames5 / (Time.time - prevTime5));
            frames5 = 0;
            prevTime5 = Time.time;
        }

        public int GetInstantFPS()
        {
            // A 0.02 second frame gives 50.
            return Mathf.RoundToInt(1/Time.deltaTime);
        }

        public int GetAverageFPS1()
        {
            return Mathf.RoundToInt(AverageFPS1);
        }

        public int GetAverageFPS5()
        {
            return Mathf.RoundToInt(AverageFPS5);
        }

        public int GetSmartFPS()
        {
            // The sum is divided as an integer before rounding, so 60 + 58 + 59 = 177 gives 59,
            // and 178 also gives 59.
            return Mathf.RoundToInt((GetInstantFPS() + GetAverageFPS1() + GetAverageFPS5())/3);
        }
    }
}
