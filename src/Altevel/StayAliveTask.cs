/*
 * Completes after the player has survived MissionTime seconds. Initialize restarts a named
 * coroutine that, while State is Active, subtracts each frame's time only when the player is
 * alive, so the clock pauses while the player is dead. Update sets Completed once timeLeft reaches
 * zero and otherwise raises progress.
 */
using System.Collections;
using UnityEngine;

namespace Altevel
{
    public class StayAliveTask : MissionTask
    {
        private float timeLeft;
        public float MissionTime = 60f;

        public override void Initialize()
        {
            base.Initialize();
            timeLeft = MissionTime;
            // Stopping by name first stops a repeated Initialize from running two countdowns at
            // once. Starting by string is what makes stopping by string possible.
            StopCoroutine("InvokeProgressChanged");
            StartCoroutine("InvokeProgressChanged");
        }

        private IEnumerator InvokeProgressChanged()
        {
            while (State == StateOfTask.Active)
            {
                yield return null;
                if (Player.Instance.IsAlive)
                {
                    timeLeft -= Time.deltaTime;
                    OnProgressChanged();
                }
            }
        }

        public override float GetProgress()
        {
            return Mathf.Clamp01((MissionTime - timeLeft)/MissionTime);
        }

        public override string GetFormattedProgress()
        {
            var progress = GetProgress();
            // Remaining time is recomputed from the clamped progress, so it never goes negative.
            // Example: 75.5 s left gives 1 minute, 15 seconds and 500 ms.
            float timeLeft = MissionTime*(1f - progress);
            int miliseconds = (int) (1000*(timeLeft%1));
            int seconds = Mathf.FloorToInt(timeLeft);
            int minutes = seconds/60;
            seconds = seconds - minutes*60;

            return GUI_Time.ToTimeString(minutes, seconds, miliseconds);
        }

        public void Update()
        {
            if (State != StateOfTask.Active)
            {
                return;
            }

            if (timeLeft <= 0f)
            {
                State = StateOfTask.Completed;
            }
            else
            {
                OnProgressChanged();
            }
        }


    }
}
