using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a banner client interface.
    public interface IBannerClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is opening full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        /// Raised when the ad is closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create Banner ad view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Create Banner ad view.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Displays a banner view.
        void ShowBannerView();

        // Hide a banner view.
        void HideBannerView();

        // Unloads the ad and cleans up resources.
        void DestroyBannerView();
    }
}
