using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// An ad network as the AdManager drives it: it caches, reports and shows ads, and raises the
    /// ad's begin, end and reward.
    /// </summary>
    public interface IAdProvider
    {
        event Action<IAdProvider, TypeOfAd> AdBegan;
        event Action<IAdProvider, TypeOfAd> AdEnded;
        event Action<IAdProvider, int, string> RewardedCompleted;

        TypeOfAdNetwork AdNetwork { get; }

        bool HasAd(TypeOfAd adType);

        void CacheAd(TypeOfAd adType);

        bool ShowAd(TypeOfAd adType);

        void CacheAllAd();

        int GetPriority();

        GameObject gameObject { get; }
    }
}
