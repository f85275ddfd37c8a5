// Stand-in for the Google Mobile Ads SDK: no ad is fetched or drawn. Banners keep whether they are
// loaded and shown, interstitials whether they are loaded or destroyed, and a shown interstitial is
// closed at once, as a player closing it would. It compiles into the game's assembly, as the
// plugin's sources do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }
        public static void Initialize(string appId) => AppId = appId;
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 50);
        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        /// <summary>Every banner made since the host last cleared the list; the host shows those on show.</summary>
        public static readonly List<BannerView> Banners = new List<BannerView>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Position = position;
            Banners.Add(this);
        }

        public string AdUnitId { get; }
        public AdPosition Position { get; }
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request) => IsLoaded = true;
        public void Show() => IsShown = IsLoaded;
        public void Hide() => IsShown = false;
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdClosed;
        public string AdUnitId { get; }
        public bool IsLoaded { get; private set; }
        public bool IsDestroyed { get; private set; }

        public void LoadAd(AdRequest request) => IsLoaded = !IsDestroyed;

        public void Show()
        {
            if (!IsLoaded || IsDestroyed) return;
            IsLoaded = false;
            Debug.Log("Interstitial ad " + AdUnitId + " shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            IsDestroyed = true;
            IsLoaded = false;
        }
    }
}
