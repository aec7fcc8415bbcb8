/*
 * Base for movers whose speed varies over time. It adds Period and PulseRatio and, after the base
 * lookup, gives each instance a random phase offset and a frequency factor from 1 to 1.5.
 */
using UnityEngine;

namespace Altevel
{
    public abstract class PeriodMover : MoverBase
    {
        public float Period = 1f;
        public float PulseRatio = 0.3f;
        protected float uniqueRotationSeed;
        protected float uniqueRotationAmplitude;
        protected float uniqueRotationFrequency;

        protected override void Awake()
        {
            base.Awake();
            uniqueRotationSeed = UnityEngine.Random.Range(-180f, 180f);
            uniqueRotationFrequency = UnityEngine.Random.Range(1f, 1.5f);
            uniqueRotationAmplitude = Mathf.Deg2Rad;
        }
    }
}
