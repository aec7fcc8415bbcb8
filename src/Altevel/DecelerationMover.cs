/*
 * Speed factor -ln(c), with c rising from 0.001 toward 1 each cycle, so it starts near 6.9 and
 * decays toward 0.
 */
using UnityEngine;

namespace Altevel
{
    public class DecelerationMover : PeriodMover
    {
        public override float MoveSpeedFunction(float speed)
        {
            float w = (speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude;
            w = Mathf.Abs(w);
            var c = (w  / 2) % 0.999f + 0.001f;
            return -Mathf.Log(c);
        }
    }
}
