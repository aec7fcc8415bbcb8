/*
 * Coroutine helpers for waiting in real time, for running a callback at the end of the frame, or
 * for running one after a delay.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Altevel
{

    public static class UtilsCoroutine
    {
        public static IEnumerator WaitForRealTime(float delay)
        {
            var curDelay = delay;
            while (curDelay > 0)
            {
                // Unscaled time lets this wait finish even while Time.timeScale is 0.
                curDelay -= Time.unscaledDeltaTime;
                yield return null;
            }
        }

        public static IEnumerator ExecuteOnTheEndOfFrame(Action callback)
        {
            yield return new WaitForEndOfFrame();
            callback.Invoke();
        }

        public static IEnumerator Invoke(float delay, Action callback)
        {
            // WaitForSeconds uses scaled time, so this wait does not finish while the game is
            // paused.
            yield return new WaitForSeconds(delay);
            callback.Invoke();
        }
    }
}
