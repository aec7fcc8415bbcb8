using System;

namespace Altevel
{
    /// <summary>
    /// One player stat: a default value scaled by the skin coefficient and by the summed stat
    /// modifiers (AdditionalCoef 0.25 means +25%).
    /// </summary>
    [Serializable]
    public abstract class Parameter<T>
    {
        public TypeOfStat StatType;
        public T DefaultValue;

        public float SkinCoef = 1;

        public float AdditionalCoef;

        protected Parameter(TypeOfStat statType, T defaultValue)
        {
            this.StatType = statType;
            this.DefaultValue = defaultValue;
        }

        public abstract T Amount { get; }

        public void SetDefaultValue(T value)
        {
            this.DefaultValue = value;
        }

        /// <summary>
        /// Drops the modifiers' share; the skin coefficient stays.
        /// </summary>
        public virtual void Reset()
        {
            this.AdditionalCoef = 0;
        }
    }
}
