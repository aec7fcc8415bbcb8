/*
 * A bounded integer whose normalized form is a whole percent from 0 to 100 rather than a fraction.
 */
using System;
using UnityEngine;

[Serializable]
public class LimitedI : LimitedValue<int>
{
    public LimitedI() :base() { }
    public LimitedI(int min, int max, int value)
	{
		this.Min = min;
		this.Max = max;
		this.Value = value;
	}

    protected override int GetValueNormalized()
    {
        return Normalize(this.Value, this.Min, this.Max);
    }
    protected override void SetValueNormalized(int valueNormalized)
    {
        // Divides by 100f to get a fraction and then truncates; with Min 0 and Max 7, 50 gives
        // (int)(0.5 * 7) = 3.
        this.Value = (int)(Mathf.Clamp01(valueNormalized / 100f) * this.GetRange()) + this.Min;
    }
    protected override int GetRange()
    {
        return this.Max - this.Min;
    }

    public static int Normalize(int value, int min, int max)
    {
        int range = max - min;

        if (range <= 0)
        {
            return 0;
        }

        value = Mathf.Clamp(value, min, max);
        value -= min;

        // Multiplying before dividing keeps integer precision: 3 in 0..7 gives 300 / 7 = 42,
        // whereas 3 / 7 * 100 would give 0.
        value = value * 100;

        value = value / range;

        return value;
    }

    public static implicit operator int(LimitedI v) { return v.Value; }
}
