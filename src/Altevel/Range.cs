/*
 * Generic pair of bounds with change events. Setting either bound stores it and then runs
 * CheckBorders, which can only lower Min to Max. After that, the matching Changed event fires
 * through a virtual hook, which LimitedValue overrides to clamp its value.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

namespace Altevel
{
    [Serializable]
    public abstract class Range<T> where T : struct, IEquatable<T>, IComparable<T>
    {
        [SerializeField]
        [SerializeProperty("Min")]
        private T min = default(T);
        [SerializeProperty("Max")]
        [SerializeField]
        private T max = default(T);

        /// <summary>
        /// Empty default delegates let the hooks invoke these events without null checks.
        /// </summary>
        public event TypedEventHandler<Range<T>, T> MinChanged = delegate { };

        public event TypedEventHandler<Range<T>, T> MaxChanged = delegate { };

        protected abstract T GetRange();

        protected Range()
            : base()
        {

        }

        [XmlElement]
        public T Min
        {
            get { return this.GetMinValue(); }
            set { this.SetMinValue(value); }
        }

        [XmlElement]
        public T Max
        {
            get { return this.GetMaxValue(); }
            set { this.SetMaxValue(value); }
        }

        public T GetMaxValue()
        {
            return this.max;
        }

        /// <summary>
        /// Setting Max below Min drags Min down with it but raises only MaxChanged. Example: for
        /// 5..10, SetMaxValue(3) leaves 3..3.
        /// </summary>
        public void SetMaxValue(T v)
        {
            this.max = v;
            this.CheckBorders();

            this.OnMaxChanged(this.max);
        }

        public void SetMinValue(T v)
        {
            this.min = v;
            this.CheckBorders();

            this.OnMinChanged(this.min);
        }

        public T GetMinValue()
        {
            return this.min;
        }

        /// <summary>
        /// MemberwiseClone copies the fields, including the event delegate fields, so the clone
        /// starts with the same subscribers.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public virtual void From(Range<T> other)
        {
            this.Min = other.Min;
            this.Max = other.Max;
        }

        public virtual void To(Range<T> other)
        {
            other.Min = this.Min;
            other.Max = this.Max;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{{\"Min\":{0},\"Max\":{1}}}",
                this.Min,
                this.Max);
        }

        /// <summary>
        /// When min exceeds max, only min is adjusted, so the most recently set Max always wins.
        /// </summary>
        private void CheckBorders()
        {
            int mark = this.min.CompareTo(this.max);
            if (mark > 0)
            {
                this.min = this.max;
            }
        }

        protected virtual void OnMinChanged(T args)
        {
            this.MinChanged(this, args);
        }

        protected virtual void OnMaxChanged(T args)
        {
            this.MaxChanged(this, args);
        }
    }
}
