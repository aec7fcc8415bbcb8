/*
 * A bounded float: Min, Max and Value are kept by the base class, and this class supplies float
 * arithmetic with normalized values from 0 to 1.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class LimitedF : LimitedValue<float>
{
    public LimitedF() :base() { }
    public LimitedF(float min, float max, float value)
    {
        this.Min = min;
        this.Max = max;
        this.Value = value;
    }

    protected override float GetValueNormalized()
    {
        return Normalize(this.Value, this.Min, this.Max);
    }
    protected override void SetValueNormalized(float valueNormalized)
    {
        // Clamp01 keeps the result inside the bounds; with Min 10 and Max 20, 0.25 gives 0.25 * 10
        // + 10 = 12.5.
        this.Value = Mathf.Clamp01(valueNormalized) * this.GetRange() + this.Min;
    }
    protected override float GetRange()
    {
        return this.Max - this.Min;
    }

    public static float Normalize(float value, float min, float max)
    {
        float range = max - min;

        // An empty range would divide by zero, so it yields 0; otherwise 15 in 10..20 gives (15 -
        // 10) / 10 = 0.5.
        if (range <= 0f)
        {
            return 0f;
        }

        value = Mathf.Clamp(value, min, max);
        value -= min;

        value /= range;

        return value;
    }
    /// <summary>
    /// Works like the three-argument overload, taking the bounds from r.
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

    public static implicit operator float(LimitedF v) { return v.Value; }
}
