/*
 * Adds a heading offset of sin(1.5w), swinging up to ±1 radian with the time-driven phase w.
 */
using UnityEngine;

namespace Altevel
{
    public class SinRotator : PeriodRotator
    {

        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            return Mathf.Sin(1.5f * w);
        }
    }
}
