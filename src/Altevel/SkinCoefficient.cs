/*
 * Serializable pairing of a stat type with a percentage value, set either in the inspector or
 * through the constructor.
 */
using System;
using UnityEngine;

namespace Altevel
{
    [Serializable]
    public class SkinCoefficient
    {
        public TypeOfStat StatType;

        [Header("Value, %")]
        public float Value;

        public SkinCoefficient() { }
        public SkinCoefficient(TypeOfStat statType, float value)
        {
            this.StatType = statType;
            this.Value = value;
        }
    }
}
