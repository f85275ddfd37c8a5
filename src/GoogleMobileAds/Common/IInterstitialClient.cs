using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an interstitial client interface.
    public interface IInterstitialClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is opening full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Check ad is loaded.
        bool IsLoaded();

        // Displays an interstitial.
        void ShowInterstitial();

        // Unloads the ad and cleans up resources.
        void DestroyInterstitial();
    }
}
