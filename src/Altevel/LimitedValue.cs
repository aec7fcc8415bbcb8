/*
 * Adds a stored value to Range that stays between Min and Max. SetValue clamps its input and
 * raises ValueChanged. When a bound moves, the overridden hooks pull the value back inside
 * silently, without raising ValueChanged. Subclasses supply the normalized view and the range
 * width.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

namespace Altevel
{
    [Serializable]
    public abstract class LimitedValue<T> : Range<T> where T : struct, IEquatable<T>, IComparable<T>
    {
        [SerializeField]
        [SerializeProperty("Value")]
        private T value = default(T);

        protected abstract T GetValueNormalized();

        protected abstract void SetValueNormalized(T v);

        /// <summary>
        /// Starting with an empty delegate lets OnValueChanged invoke the event without a null
        /// check.
        /// </summary>
        public event TypedEventHandler<LimitedValue<T>, T> ValueChanged = delegate { };

        protected LimitedValue()
            : base()
        {

        }

        [XmlElement]
        public T Value
        {
            get { return this.GetValue(); }
            set { this.SetValue(value); }
        }

        [XmlIgnore]
        public T ValueNormalized
        {
            get { return this.GetValueNormalized(); }
            set { this.SetValueNormalized(value); }
        }

        /// <summary>
        /// The base raises MinChanged before the value is clamped, so MinChanged handlers still see
        /// the old value.
        /// </summary>
        protected override void OnMinChanged(T min)
        {
            base.OnMinChanged(min);

            int mark = this.value.CompareTo(min);
            if (mark < 0)
            {
                this.value = min;
            }
        }

        protected override void OnMaxChanged(T max)
        {
            base.OnMaxChanged(max);

            int mark = this.value.CompareTo(max);
            if (mark > 0)
            {
                this.value = max;
            }
        }

        /// <summary>
        /// Min is checked first, then Max. Because Range keeps Min at or below Max, the clamped
        /// result always lies inside the bounds. The event fires even if the value did not change.
        /// </summary>
        public void SetValue(T v)
        {
            if (v.CompareTo(this.Min) < 0)
            {
                v = this.Min;
            }

            if (v.CompareTo(this.Max) > 0)
            {
                v = this.Max;
            }

            this.value = v;
            this.OnValueChanged();
        }

        public T GetValue()
        {
            return this.value;
        }

        public bool IsValueMinimal()
        {
            // Uses exact equality, so for floats only a value clamped to or set exactly at the
            // bound matches.
            return this.value.Equals(this.Min);
        }

        public bool IsValueMaximal()
        {
            return this.value.Equals(this.Max);
        }

        /// <summary>
        /// Bounds are copied before the value, so the value is clamped against the new bounds.
        /// Example: with this at 0..10 and other at 0..100 holding 50, copying the value first
        /// would clamp it to 10.
        /// </summary>
        public void From(LimitedValue<T> other)
        {
            base.From(other);

            this.Value = other.Value;
        }

        public void To(LimitedValue<T> other)
        {
            base.To(other);

            other.Value = this.Value;
        }

        public override string ToString()
        {
            // Invariant culture keeps '.' as the decimal separator, so the text is valid JSON for
            // any locale.
            return string.Format(
                CultureInfo.InvariantCulture,
                "{{\"Min\":{0},\"Max\":{1},\"Value\":{2}}}",
                this.Min,
                this.Max,
                this.Value);
        }

        protected virtual void OnValueChanged()
        {
            this.ValueChanged(this, this.value);
        }

        public static implicit operator T(LimitedValue<T> v)
        {
            return v.Value;
        }
    }
}
