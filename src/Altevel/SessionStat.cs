using System;

namespace Altevel
{
    /// <summary>
    /// Statistics of the current run.
    /// </summary>
    [Serializable]
    public class SessionStat
    {
        public int BulletShots;
        public int HitsCount;
    }
}
