using System;

namespace Altevel
{
    /// <summary>
    /// The ad networks, as flags: the AdManager's list is OR'd into one set, and Any holds them all.
    /// </summary>
    [Flags]
    public enum TypeOfAdNetwork
    {
        None = 0,
        UnityAds = 1,
        Appodeal = 2,
        AdColony = 4,
        AdToApp = 8,
        Applovin = 16,
        Chartboost = 32,
        Any = UnityAds | Appodeal | AdColony | AdToApp | Applovin | Chartboost
    }
}
