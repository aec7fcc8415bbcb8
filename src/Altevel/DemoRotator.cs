/*
 * Adds a heading offset of the square root of the phase magnitude, growing as time passes.
 */
using UnityEngine;

namespace Altevel
{
    public class DemoRotator : PeriodRotator
    {
        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            return Mathf.Sqrt(Mathf.Abs(w));
        }
    }
}
