/*
 * Holds a Min and Max of a comparable struct type and keeps Min no greater than Max. Each setter
 * stores its value, pulls Min down to Max if it has passed it, and then calls the matching hook.
 * The hook raises MinChanged or MaxChanged. Derived types supply GetRange.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;


[Serializable]
public abstract class Range<T> where T : struct, IEquatable<T>, IComparable<T>
{
    [SerializeProperty("Min")]
    [UnityEngine.SerializeField]
    private T min;

    [UnityEngine.SerializeField]
    [SerializeProperty("Max")]
    private T max;

    protected Range() : base() { }

    [XmlElement]
    public T Min { get { return this.GetMinValue(); } set { this.SetMinValue(value); } }
    [XmlElement]
    public T Max { get { return this.GetMaxValue(); } set { this.SetMaxValue(value); } }


    public T GetMaxValue()
    {
        return this.max;
    }
    public void SetMaxValue(T v)
    {
        this.max = v;
        // Lowering Max below Min drags Min down with it: setting Max to 3 while Min is 5 leaves
        // both at 3, yet only MaxChanged fires.
        this.CheckBorders();
        this.OnMaxChanged(this.max);
    }

    public void SetMinValue(T v)
    {
        this.min = v;
        // Raising Min above Max is undone at once: with Max 10, setting Min to 12 stores 10.
        this.CheckBorders();
        this.OnMinChanged(this.min);
    }
    public T GetMinValue()
    {
        return this.min;
    }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the event subscribers present at the time of
    /// cloning.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public virtual void From(Range<T> other)
    {
        // Copies through the property setters, so the hooks and events of the target range fire.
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
        return string.Format(CultureInfo.InvariantCulture, "{{\"Min\":{0},\"Max\":{1}}}", this.Min, this.Max);
    }

    private void CheckBorders()
    {
        int c = this.min.CompareTo(this.max);

        if (c > 0)
        {
            this.min = this.max;
        }
    }

    protected virtual void OnMinChanged(T args)
    {

        if (this.MinChanged != null)
        {
            this.MinChanged(this, args);
        }
    }
    protected virtual void OnMaxChanged(T args)
    {

        if (this.MaxChanged != null)
        {
            this.MaxChanged(this, args);
        }
    }

    protected abstract T GetRange();

    public event TypedEventHandler<Range<T>, T> MinChanged;
    public event TypedEventHandler<Range<T>, T> MaxChanged;
}
