/*
 * Holds the mob still for the first Delay fraction of each Period, then returns
 * speed·e^(Power·(t−Delay)); with defaults, t = 0.9 gives about 1.57·speed, rising toward
 * 2.12·speed.
 */
using UnityEngine;

namespace Altevel
{
    public class ExpMover : PeriodMover
    {
        public float Delay = 0.75f;
        public float Power = 3;
        public override float MoveSpeedFunction(float speed)
        {
            float time = Time.time;
            float rem = (time % Period) / Period;
            float exp = 0;
            if (rem < Delay)
            {
                exp = 0;
            }
            else
            {
                exp = speed * Mathf.Exp(Power * (rem - Delay));
            }
            return exp;
        }
    }
}
