/*
 * Two kinds of ad: Interstitial is 0, Rewarded is 1.
 */
namespace Altevel
{
    public enum TypeOfAd
    {
        Interstitial,
        Rewarded
    }
}
