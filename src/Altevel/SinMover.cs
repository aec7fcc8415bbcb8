/*
 * Speed pulses smoothly as sin² of time over Period, ranging from 0.5 up to speed + 0.5.
 */
using UnityEngine;

namespace Altevel
{
    public class SinMover : PeriodMover
    {
        public override float MoveSpeedFunction(float speed)
        {
            var w = (Time.time / Period) + uniqueRotationSeed * uniqueRotationAmplitude;
            var sinSpeed = Mathf.Sin(w);
            return sinSpeed * sinSpeed * speed + 0.5f;
        }
    }
}
