using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an ad loader client interface.
    public interface IAdLoaderClient
    {
        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an native custom template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }

    // Defines an custom native template client interface.
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID of this custom native template ad.
        string GetTemplateId();

        // Returns a byte-array representation of the Bitmap asset mapped to the given key.
        byte[] GetImageByteArray(string key);

        // Returns all the (non-image) assets mapped to strings.
        List<string> GetAvailableAssetNames();

        // Returns the String asset mapped to the given key.
        string GetText(string key);

        // Indicates to the Google Mobile Ads SDK that the assetName asset was clicked.
        void PerformClick(string assetName);

        // Records the impression, indicating to Google Mobile Ads SDK that
        // the ad has been rendered on the screen.
        void RecordImpression();
    }
}
