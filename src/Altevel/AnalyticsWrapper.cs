namespace Altevel
{
    /// <summary>
    /// The game's analytics events. No analytics service is named in the project, so each event is
    /// written to the log.
    /// </summary>
    public class AnalyticsWrapper : Singleton<AnalyticsWrapper>
    {
        public void SecondBreatheAdsSucceed()
        {
            Logger.Log("analytics: second breath for an ad");
        }

        public void SecondBreatheBuybackSucceed()
        {
            Logger.Log("analytics: second breath bought back");
        }
    }
}
