/*
 * Starts the Mobile Ads SDK when this object wakes, passing an app id chosen by platform, with
 * macOS sharing the iPhone branch.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class GoogleAdsInitializer : MonoBehaviour
{
    string appId;
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            appId = "ANDROID_ADMOB_APP_ID";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            appId = "Iphone";
        }
        else
        {
            appId = "Unknown";
        }
        MobileAds.Initialize(appId);
    }
}
