namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native Custom Template Ad.
        /// </summary>
        CustomTemplate,
    }
}
