// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a banner or interstitial loads
// at once and raises its loaded event; showing an interstitial is recorded in Host.Ads and raises
// the opening and closed events. Nothing is drawn.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Host.Ads.Add("Google ads initialised");
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public abstract class GoogleAd
    {
        protected readonly string adUnitId;
        protected bool loaded;
        protected bool destroyed;

        protected GoogleAd(string adUnitId) { this.adUnitId = adUnitId; }

#pragma warning disable CS0067 // the stand-in never fails to load and never leaves the app
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            loaded = true;
            // The loaded event fires here, before LoadAd returns, so handlers run inside the
            // caller's own call; the real plugin raises it later, once the ad request completes.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void Opened()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }

        public override string ToString() { return GetType().Name + " " + adUnitId; }
    }

    public class BannerView : GoogleAd
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
            Host.Ads.Add("Google banner at " + position);
        }
    }

    public class InterstitialAd : GoogleAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public bool IsLoaded() { return loaded && !destroyed; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Host.Ads.Add("Google interstitial");
            Opened();
        }
    }
}
