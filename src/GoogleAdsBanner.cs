/*
 * Shows a smart-sized banner at the top of the screen. Start picks the ad unit by platform, builds
 * a BannerView, subscribes the handlers and loads an empty request. The native banner is released
 * when the ad closes, when the user leaves the app through it, and when this object is destroyed.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsBanner : MonoBehaviour
{
    BannerView bannerView;
    string adUnitId;
    private void Start()
    {
        RequestBanner();
    }
    private void RequestBanner()
    {
        // macOS players take the same ad unit as iPhone; every other non-Android platform gets a
        // fixed fallback string.
        if (Application.platform == RuntimePlatform.Android)
        {
            adUnitId = "ANDROID_BANNER_AD_UNIT_ID";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            adUnitId = "IOS_BANNER_AD_UNIT_ID";
        }
        else
        {
            adUnitId = "unexpected_platform";
        }
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // The handlers are attached before LoadAd, so the load result reaches them.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }
    /// <summary>
    /// The loaded, failed and opened handlers are empty; only the close and leave handlers act.
    /// </summary>
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        bannerView.Destroy();
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        bannerView.Destroy();
    }

    // The banner is native and outlives the scene, so it is released when this object goes.
    private void OnDestroy()
    {
        bannerView.Destroy();
    }
}
