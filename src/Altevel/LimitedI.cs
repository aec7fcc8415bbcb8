/*
 * Integer range with a clamped value. Its normalized form is a whole percentage from 0 to 100
 * relative to Min and Max, truncated by integer arithmetic.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using Altevel;

namespace Altevel
{
    [Serializable]
    public class LimitedI : LimitedValue<int>
    {
        public LimitedI()
            : base()
        {

        }

        public LimitedI(int min, int max, int value)
        {
            // Max is set before Min so that Min is not clamped against the previous Max.
            this.Max = max;
            this.Min = min;
            this.Value = value;
        }

        protected override int GetValueNormalized()
        {
            return LimitedI.Normalize(this.Value, this.Min, this.Max);
        }

        protected override void SetValueNormalized(int valueNormalized)
        {
            // Example: Min 0, Max 50 and a normalized value of 30 give 0.3*50 = 15. The int cast
            // truncates any fraction.
            float normalized = Mathf.Clamp01(valueNormalized / 100f);
            this.Value = (int)(normalized * this.GetRange()) + this.Min;
        }

        protected override int GetRange()
        {
            return this.Max - this.Min;
        }

        public static int Normalize(int value, int min, int max)
        {
            int delta = max - min;

            if (delta <= 0)
            {
                return 0;
            }

            value = Mathf.Clamp(value, min, max);

            value -= min;

            // Multiplying before dividing keeps the percentage precision. Example: value 5 in the
            // range 0..20 gives 500/20 = 25. The result stays within int only while (value -
            // min)*100 fits.
            value *= 100;

            value /= delta;

            return value;
        }

        public static implicit operator int (LimitedI v)
        {
            return v.Value;
        }
    }
}
