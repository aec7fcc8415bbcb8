/*
 * Adds a wobbling heading offset sin(2w)·sin(w) from the time-driven phase w, staying within about
 * ±0.77 radian.
 */
using UnityEngine;

namespace Altevel
{
    public class DrunkRotator : PeriodRotator
    {
        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            return Mathf.Sin(2 * w) * Mathf.Sin(w);
        }
    }
}
