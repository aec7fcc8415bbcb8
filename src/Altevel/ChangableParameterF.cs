using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A stat with a current value between 0 and Amount, such as health.
    /// </summary>
    [Serializable]
    public class ChangableParameterF : ParameterF
    {
        private float currentValue;

        public event TypedEventHandler<ChangableParameterF, float> ValueChanged;

        public ChangableParameterF(TypeOfStat statType, float defaultValue)
            : base(statType, defaultValue)
        {
        }

        public float CurrentValue
        {
            get { return this.currentValue; }
        }

        public float NormalizedValue
        {
            get { return this.currentValue / this.Amount; }
        }

        public void Add(float value)
        {
            this.SetValue(this.currentValue + value);
        }

        /// <summary>
        /// Clamped to 0..Amount; ValueChanged gets the new current value.
        /// </summary>
        public void SetValue(float value)
        {
            this.currentValue = Mathf.Clamp(value, 0, this.Amount);
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, this.currentValue);
            }
        }

        /// <summary>
        /// Also fills the current value up to Amount.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.SetValue(this.Amount);
        }
    }
}
