/*
 * Stops for the first PulseRatio of each 2π·Period/(speed·frequency)-second cycle, then moves at
 * speed; Period 1, speed 1 and factor 1 give a 6.28 s cycle.
 */
using UnityEngine;

namespace Altevel
{
    public class SquareWaveMover : PeriodMover
    {
        public override float MoveSpeedFunction(float speed)
        {
            float T = 2 * Mathf.PI * Period / (speed * uniqueRotationFrequency);
            float rem = (Time.time % T) / T;
            if (rem > PulseRatio)
            {
                return speed;
            }
            return 0;
        }
    }
}
