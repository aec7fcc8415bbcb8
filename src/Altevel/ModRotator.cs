/*
 * Adds a square-wave-like heading offset near ±1 radian from four odd sine harmonics of half the
 * time-driven phase.
 */
using UnityEngine;

namespace Altevel
{
    public class ModRotator : PeriodRotator
    {

        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed) / 2f;
            return 4 * Mathf.Sin(w) / Mathf.PI + 4 * Mathf.Sin(3 * w) / (3 * Mathf.PI)
                            + 4 * Mathf.Sin(5 * w) / (5 * Mathf.PI) + 4 * Mathf.Sin(7 * w) / (7 * Mathf.PI);
        }
    }
}
