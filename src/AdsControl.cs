using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Loads an interstitial when the scene wakes and shows it on request; Game_Manager_Level and
/// UI_Manager reach it through Instance.
/// </summary>
public class AdsControl : MonoBehaviour
{
    public static AdsControl Instance;
    public string interstitialAdUnitId;

    private IGoogleMobileAdsInterstitialClient interstitial;

    void Awake()
    {
        Instance = this;
        interstitial = new InterstitialClient();
        interstitial.CreateInterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    public void showAds()
    {
        // An ad is shown only once it has loaded; the next one is loaded straight after.
        if (interstitial.IsLoaded())
        {
            interstitial.ShowInterstitial();
            interstitial.LoadAd(new AdRequest());
        }
    }
}
