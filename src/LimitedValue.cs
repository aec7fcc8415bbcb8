/*
 * Adds a current value to Range and keeps it between Min and Max. SetValue clamps its input and
 * then raises ValueChanged. When a bound moves past the value, the OnMinChanged or OnMaxChanged
 * override pulls the value to that bound. Derived types supply the normalized conversions.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using UnityEngine;

[Serializable]
public abstract class LimitedValue<T> : Range<T>
    where T : struct, IEquatable<T>, IComparable<T>
{
    [SerializeProperty("Value")]
    [SerializeField]
    private T value;

    protected LimitedValue()
        : base()
    { }

    [XmlElement]
    public T Value { get { return this.GetValue(); } set { this.SetValue(value); } }
    [XmlIgnore]
    public T ValueNormalized { get { return this.GetValueNormalized(); } set { this.SetValueNormalized(value); } }

    protected override void OnMinChanged(T min)
    {
        base.OnMinChanged(min);


        int c = this.value.CompareTo(min);

        if (c < 0)
        {
            // The field is assigned directly, so ValueChanged is not raised when a bound change
            // moves the value.
            this.value = min;
        }
    }
    protected override void OnMaxChanged(T max)
    {
        base.OnMaxChanged(max);

        int c = this.value.CompareTo(max);

        if (c > 0)
        {
            this.value = max;
        }
    }

    protected abstract T GetValueNormalized();
    protected abstract void SetValueNormalized(T v);

    public event TypedEventHandler<LimitedValue<T>, T> ValueChanged;

    public void SetValue(T v)
    {
        // Clamps to the current bounds: with Min 0 and Max 10, 15 becomes 10 and -3 becomes 0.
        // ValueChanged fires even when the stored value does not change.
        if (v.CompareTo(this.Min) < 0)
        {
            v = this.Min;

        }
        else if (v.CompareTo(this.Max) > 0)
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
        return this.value.Equals(this.Min);
    }
    public bool IsValueMaximal()
    {
        return this.value.Equals(this.Max);
    }


    public void From(LimitedValue<T> other)
    {
        base.From(other);
        // The bounds are copied first, so Value is clamped against the new bounds rather than the
        // old ones.
        this.Value = other.Value;
    }
    public void To(LimitedValue<T> other)
    {
        base.To(other);
        other.Value = this.Value;
    }

    public override string ToString()
    {
        // The invariant culture keeps decimal points as dots, so the text keeps the same shape in
        // every locale.
        return string.Format(CultureInfo.InvariantCulture, "{{\"Min\":{0},\"Max\":{1},\"Value\":{2}}}", this.Min, this.Max, this.Value);
    }

    protected virtual void OnValueChanged()
    {

        // Copying the delegate first means a handler that unsubscribes between the null check and
        // the call cannot cause a null call.
        var handler = this.ValueChanged;
        if (handler != null)
        {
            handler(this, this.value);
        }
    }

    //for simplicity casting with operator

    public static implicit operator T(LimitedValue<T> v) { return v.Value; }
}
