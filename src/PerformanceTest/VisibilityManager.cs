/*
 * Keeps the shared VisibilityCounter up to date. Each enabled object adds to the total, and
 * Unity's visibility callbacks add it to or remove it from the visible count.
 */
using UnityEngine;

namespace PerformanceTest
{
    public class VisibilityManager : MonoBehaviour
    {
        public VisibilityCounter VisibilityCounter;

        public void OnEnable()
        {
            VisibilityCounter.TotalMobs += 1;
            // Visible is clamped so it does not exceed the total after the change.
            if (VisibilityCounter.VisibleMobs > VisibilityCounter.TotalMobs)
            {
                VisibilityCounter.VisibleMobs = VisibilityCounter.TotalMobs;
            }
        }

        public void OnDisable()
        {
            VisibilityCounter.TotalMobs -= 1;
            if (VisibilityCounter.VisibleMobs > VisibilityCounter.TotalMobs)
            {
                VisibilityCounter.VisibleMobs = VisibilityCounter.TotalMobs;
            }
        }

        /// <summary>
        /// Unity sends these only to objects with a Renderer, when any camera starts or stops
        /// seeing it.
        /// </summary>
        public void OnBecameVisible()
        {
            VisibilityCounter.VisibleMobs += 1;
        }

        public void OnBecameInvisible()
        {
            VisibilityCounter.VisibleMobs -= 1;
        }
    }
}
