/*
 * Times the spawns of one mob type from a curve that gives spawns per minute.
 */
using System;
using UnityEngine;

namespace Altevel
{
    [Serializable]
    public class MobSpawnData
    {
        public TypeOfMob MobType;
        public AnimationCurve SpawnRate;
        public float LastTime;
        public float NextTime;

        public bool CheckSpawnTime(float runTime)
        {
            // The curve is sampled in minutes. Example: a value of 3 with modifier 0 gives a 20 s
            // interval, so with LastTime 100, NextTime is 120, and the first call at or after 120
            // returns true and moves LastTime there.
            float spawn = SpawnRate.Evaluate(runTime / 60f) * (1f + MobsManager.Instance.AdditionalSpawnModifier);
            if (Math.Abs(spawn) < 1e-06f)
            {
                // A rate near zero pushes NextTime out of reach, so nothing spawns.
                NextTime = float.MaxValue;
            }
            else
            {
                NextTime = LastTime + (60f / spawn);
            }

            if (runTime < NextTime)
            {
                return false;
            }

            LastTime = runTime;
            return true;
        }
    }
}
