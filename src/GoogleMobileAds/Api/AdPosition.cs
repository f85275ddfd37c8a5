namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad's position on the screen.
    /// </summary>
    /// <remarks>For devices running iOS 11 or later, TOP, BOTTOM, TOP_LEFT, TOP_RIGHT,
    /// BOTTOM_LEFT, and BOTTOM_RIGHT are interpreted language-sensitively based on the device's defined
    /// layout directionality. For example, if a device has a Right-to-Left language setting, providing
    /// TOP_LEFT will place the ad at the top-right corner of its container.</remarks>
    public enum AdPosition
    {
        /// <summary>
        /// Positioned at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positioned at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positioned at the top left of the screen.
        /// </summary>
        /// <remarks>On devices running iOS 11 or later, this will be resolved language-sensitively
        /// by the SDK to either top left or top right.</remarks>
        TopLeft,

        /// <summary>
        /// Positioned at the top right of the screen.
        /// </summary>
        /// <remarks>On devices running iOS 11 or later, this will be resolved language-sensitively
        /// by the SDK to either top right or top left.</remarks>
        TopRight,

        /// <summary>
        /// Positioned at the bottom left of the screen.
        /// </summary>
        /// <remarks>On devices running iOS 11 or later, this will be resolved language-sensitively
        /// by the SDK to either bottom left or bottom right.</remarks>
        BottomLeft,

        /// <summary>
        /// Positioned at the bottom right of the screen.
        /// </summary>
        /// <remarks>On devices running iOS 11 or later, this will be resolved language-sensitively
        /// by the SDK to either bottom right or bottom left.</remarks>
        BottomRight,

        /// <summary>
        /// Positioned at the center of the screen.
        /// </summary>
        Center
    }
}
