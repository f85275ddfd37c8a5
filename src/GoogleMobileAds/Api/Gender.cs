namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender option for configuring ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unkown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female
    };
}
