/*
 * Adds a heading offset of tan(w)·sin(w), using 1 for tan where w lies within 1e-5 of a multiple
 * of π/2.
 */
using System;
using UnityEngine;

namespace Altevel
{
    public class TanRotator : PeriodRotator
    {
        protected override float RotationFunction(float speed)
        {
            float w = GetDefaultRotationArgument(speed);
            var tan = Math.Abs(w % (Mathf.PI / 2)) < 1e-5f ? 1f : Mathf.Tan(w);
            return tan * Mathf.Sin(w);
        }
    }
}
