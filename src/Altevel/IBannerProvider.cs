namespace Altevel
{
    /// <summary>
    /// An ad network that also shows banners.
    /// </summary>
    public interface IBannerProvider
    {
        void ShowBanner(TypeOfBannerPosition position);

        void HideBanner();
    }
}
