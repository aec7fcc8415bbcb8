/*
 * Base for rotators whose offset varies over time, adding a Period setting and a random
 * per-instance phase and frequency.
 */
using UnityEngine;

namespace Altevel
{
    public abstract class PeriodRotator : RotatorBase
    {
        public float Period;
        protected float uniqueRotationSeed;
        protected float uniqueRotationAmplitude;
        protected float uniqueRotationFrequency;

        protected override void Awake()
        {
            base.Awake();

            uniqueRotationSeed = Random.Range(-180f, 180f);
            uniqueRotationFrequency = Random.Range(1f, 1.5f);
            uniqueRotationAmplitude = Mathf.Deg2Rad;
        }

        protected float GetDefaultRotationArgument(float speed)
        {
            // Phase is speed/Period·time·frequency plus the offset, scaled by the global modifier:
            // speed 2, Period 1 and factor 1 at 3 s with a zero seed give 6.
            return ((speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude)
                    * MobComponent.GlobalSpeedModifier;
        }
    }
}
