/*
 * Adds a wobbling heading offset sin(3w)·cos(2w) from the time-driven phase w, within ±1 radian.
 */
using UnityEngine;

namespace Altevel
{
    public class SuperDrunkRotator : PeriodRotator
    {
        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            return Mathf.Sin(3 * w) * Mathf.Cos(2 * w);
        }
    }
}
