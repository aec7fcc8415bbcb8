using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The duration of a bonus: once started, the bonus object stays active for Duration seconds
    /// of game time and is then turned off, which takes its effect off the player.
    /// </summary>
    public class TimedActivator : MonoBehaviour
    {
        public float Duration = 10f;

        private float endTime;

        /// <summary>
        /// The part of the duration still left: 1 at the start, 0 at the end.
        /// </summary>
        public float ElapsedTimeNormalized
        {
            get { return Mathf.Clamp01((endTime - Time.time) / Duration); }
        }

        public void Restart()
        {
            endTime = Time.time + Duration;
        }

        protected virtual void Update()
        {
            if (Time.time >= endTime)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
