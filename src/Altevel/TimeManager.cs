/*
 * Pauses and resumes the game by switching Time.timeScale between 0 and 1, and formats seconds as
 * a clock string.
 */
using UnityEngine;

namespace Altevel
{
    
    public class TimeManager : Singleton<TimeManager>
    {
        public bool IsPaused
        {
            get { return Time.timeScale ==0 ; }
            // Unpausing always sets 1, discarding any other time scale.
            set { Time.timeScale = value ? 0 : 1; }
        }

        public void ChangePauseState()
        {
            IsPaused = !IsPaused;
        }

        public void ResetPause()
        {
            IsPaused = false;
        }

        public void SetPause()
        {
            IsPaused = true;
        }

        public static string ToMMSSmmm(float time)
        {
            // An input of 75.25 gives 1 minute, 75 % 60 = 15 seconds and 250 milliseconds,
            // formatted as 01:15.250.
            var wholeSeconds = (int)time;
            return string.Format(
                            "{0:00}:{1:00}.{2:000}",
                            Mathf.FloorToInt(time / 60),
                            wholeSeconds % 60f,
                            (time - wholeSeconds) * 1000
                        );
        }
    }
}
