using System;

namespace Altevel
{
    /// <summary>
    /// The soft currency a kill of one kind of mob is worth; fractions add up until payout.
    /// </summary>
    [Serializable]
    public class MobCost
    {
        public TypeOfMob TypeOfMob;
        public float Cost;
    }
}
