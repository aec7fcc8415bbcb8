/*
 * Speed factor tan(p)·sin(p), with the time-driven phase p wrapping every 1.5, so each cycle
 * climbs from near 0 to about 14; speed only sets the pace.
 */
using System;
using UnityEngine;

namespace Altevel
{
    public class AccelerationMover : PeriodMover
    {
        public override float MoveSpeedFunction(float speed)
        {
            float w = (speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude;
            var phase = w % 1.5f;
            var tan = Math.Abs(phase % (Mathf.PI / 2)) < 1e-5f ? 1f : Mathf.Tan(phase);
            return tan * Mathf.Sin(w % 1.5f);
        }
    }
}
