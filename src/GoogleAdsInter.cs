using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Requests one interstitial in Start and shows it on demand; every path that ends the ad flow
/// without showing it hands control back to LevelLoader so level loading never stalls.
/// </summary>
public class GoogleAdsInter : MonoBehaviour
{

    public static GoogleAdsInter Instance;

    private void Awake()
    {
        // Last instance to wake wins; callers reach the component only through this field.
        Instance = this;
    }

    private string adUnitId;

    InterstitialAd interstitial;

    private void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            adUnitId = "ca-app-pub-0000000000000000/0000000000";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            adUnitId = "ca-app-pub-1111111111111111/1111111111";
        }
        else
        {
            // Other platforms still build an ad with this id; its load is expected to fail, which
            // resumes loading through the failure handler.
            adUnitId = "unexpected_platform";
        }

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        print("Inter = " + interstitial);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }


    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("AdLoaded");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("FailedLoaded");
        LevelLoader.Instance.ContinueLoading();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("AdOpened");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        print("AdClosed");
        LevelLoader.Instance.ContinueLoading();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        print("AdLeaving");
        // After this the ad is not reloaded here, so later ShowInterstitial calls depend on
        // IsLoaded on a destroyed ad.
        this.interstitial.Destroy();
    }

    public void ShowInterstitial()
    {
        // Callers wait on ContinueLoading, so the not-ready branch must call it too.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            print("SHOWING");
        }
        else
        {
            LevelLoader.Instance.ContinueLoading();
        }
    }

    public void DestroyInterstitial()
    {
        this.interstitial.Destroy();
    }

}
