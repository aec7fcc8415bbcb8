/*
 * Shows the session play time as a minutes:seconds:milliseconds label. Each unpaused frame reads
 * the time from the game statistics manager.
 */
using GameSystems.Statistics;
using Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Time : MonoBehaviour
    {
        const int SecInMin = 60;
        public Text TimeLabel;
        public PlayerComponent Player;

        float time;

        public bool IsPaused;

        public int Minutes;
        public int Seconds;
        public int Milliseconds;

        void Start()
        {
            TimeLabel.text = "00:00:000";
        }

        void Update()
        {
            // While paused, the label and the public fields keep their last values.
            if (IsPaused)
                return;
            time = Singleton<GameStatManager>.Instance.SessionStatistic.PlayTime;
            // For example, 125.4 s gives 2 minutes, 5 seconds and 400 milliseconds, shown as
            // 02:05:400.
            Minutes = Mathf.FloorToInt(time / SecInMin); 
            Seconds = (int)time % SecInMin;
            Milliseconds = (int) ((time - (int) time)*1000);
            TimeLabel.text = string.Format("{0:00}:{1:00}:{2:000}", Minutes, Seconds, Milliseconds);
        }
    }
}
