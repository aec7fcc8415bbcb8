/*
 * Adds a heading offset of cos² of the time-driven phase, swinging between 0 and 1 radian.
 */
using UnityEngine;

namespace Altevel
{
    public class Cos2Rotator : PeriodRotator
    {
        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            var cos = Mathf.Cos(w);
            return cos * cos;
        }
    }
}
