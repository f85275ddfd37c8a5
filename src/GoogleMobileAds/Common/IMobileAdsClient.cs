namespace GoogleMobileAds.Common
{
    // Defines a mobile ads client interface.
    public interface IMobileAdsClient
    {
        /// Initialize Mobile Ads SDK
        void Initialize(string appId);
    }
}
