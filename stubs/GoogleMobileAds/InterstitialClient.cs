// Stand-in for the Google Mobile Ads plug-in: an interstitial that is loaded at once and, when
// shown, prints its ad unit id; showing uses it up until the next load.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
  internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
  {
    string adUnitId;
    bool loaded;
    IInAppPurchaseListener purchaseListener;

    public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
    public void LoadAd(AdRequest request) { loaded = adUnitId != null; }
    public bool IsLoaded() { return loaded; }

    public void ShowInterstitial()
    {
      if (!loaded) return;
      Console.WriteLine("[ad] interstitial " + adUnitId + " shown");
      loaded = false;
    }

    public void DestroyInterstitial() { loaded = false; }

    public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
    {
      purchaseListener = listener;
    }
  }
}
