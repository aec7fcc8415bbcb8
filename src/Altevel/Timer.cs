/*
 * Counts down TimerTime seconds on a Text label each time it is enabled and fires TimerDone at
 * zero, unless a listed button is clicked or the object is disabled first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Altevel
{
    public class Timer : AutocacheBehaviour<Text>
    {
        public float TimerTime = 5;
        public List<Button> DisablingTimerButtons;

        [SerializeField]
        public UnityEvent TimerDone;

        private void Start()
        {
            foreach (var disablingTimerButton in DisablingTimerButtons)
            {
                // Clicking any of these buttons stops the countdown, so TimerDone is not raised.
                disablingTimerButton.onClick.AddListener(StopTimer);
            }
        }

        public void OnEnable()
        {
            StartCoroutine(TimerCoroutine(TimerTime));
        }

        IEnumerator TimerCoroutine(float time)
        {
            // Skips the enabling frame before counting starts.
            yield return null;
            while (time > 0)
            {
                // Unscaled time keeps the countdown running while the game is paused.
                time -= Time.unscaledDeltaTime;
                UpdateTimerLabel(time);
                yield return null;
            }
            TimerDone.Invoke();
        }

        private void UpdateTimerLabel(float time)
        {
            if (cachedComponent)
            {
                // Shows whole seconds rounded up, so 4.3 shows 5 and 0.2 shows 1.
                cachedComponent.text = ((int) time + 1).ToString();
            }
        }

        public void OnDisable()
        {
            StopTimer();
        }

        public void StopTimer()
        {
            // This stops every coroutine on this behaviour; enabling the object again restarts the
            // count from TimerTime.
            StopAllCoroutines();
        }
    }
}
