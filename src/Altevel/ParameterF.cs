/*
 * Float form of a player stat: Amount is computed on every read from the current default, skin
 * coefficient and modifier sum, so changes show at once.
 */
using System;

namespace Altevel
{
    [Serializable]
    public class ParameterF : Parameter<float>
    {
        public ParameterF(TypeOfStat statType, float defaultValue)
            : base(statType, defaultValue)
        {
        }

        /// <summary>
        /// For example default 100, skin +25% and modifiers +10% give 100 * 1.25 * 1.1 = 137.5.
        /// </summary>
        public override float Amount
        {
            get { return this.DefaultValue * this.SkinCoef * (1 + this.AdditionalCoef); }
        }
    }
}
