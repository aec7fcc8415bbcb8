/*
 * Float range with a value clamped between Min and Max. Its normalized form runs from 0 to 1
 * relative to the bounds.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using Altevel;

namespace Altevel
{
    [Serializable]
    public class LimitedF : LimitedValue<float>
    {
        public LimitedF()
            : base()
        {

        }

        /// <summary>
        /// Max is set before Min because setting Min clamps it to the current Max. With min 5 and
        /// max 10, setting Min first would meet the default Max of 0 and end as 0.
        /// </summary>
        public LimitedF(float min, float max, float value)
            : base()
        {
            this.Max = max;
            this.Min = min;
            this.Value = value;
        }

        protected override float GetValueNormalized()
        {
            return LimitedF.Normalize(this.Value, this.Min, this.Max);
        }

        protected override void SetValueNormalized(float valueNormalized)
        {
            valueNormalized = Mathf.Clamp01(valueNormalized);
            // Example: with Min 2, Max 6 and a normalized value of 0.25, the result is 0.25*4+2 =
            // 3. Normalized input outside 0..1 is clamped first.
            this.Value = (valueNormalized * this.GetRange()) + this.Min;
        }

        protected override float GetRange()
        {
            return this.Max - this.Min;
        }

        public static float Normalize(float value, float min, float max)
        {
            float delta = max - min;

            // A zero or negative span returns 0 instead of dividing by it.
            if (delta <= 0f)
            {
                return 0f;
            }

            value = Mathf.Clamp(value, min, max);

            value -= min;
            value /= delta;

            return value;
        }

        /// <summary>
        /// Same calculation, but takes the bounds from a LimitedF.
        /// </summary>
        public static float Normalize(float value, LimitedF r)
        {
            if (r.GetRange() <= 0f)
            {
                return 0f;
            }

            value = Mathf.Clamp(value, r.Min, r.Max);
            value -= r.Min;
            value /= r.GetRange();

            return value;
        }

        public static implicit operator float (LimitedF v)
        {
            return v.Value;
        }
    }
}
