using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a native express ad client interface.
    public interface INativeExpressAdClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
            GoogleMobileAds.Api.AdPosition position);

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Displays a NativeExpressAdView.
        void ShowNativeExpressAdView();

        // Hides a NativeExpressAdView.
        void HideNativeExpressAdView();

        // Unloads the ad and cleans up resources.
        void DestroyNativeExpressAdView();
    }
}
