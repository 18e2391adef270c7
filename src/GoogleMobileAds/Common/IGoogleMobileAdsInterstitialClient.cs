/*
 * Contract for a platform interstitial client: create it for an ad unit, load a request, report
 * readiness through IsLoaded, show, destroy, and set in-app purchase handling.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
  internal interface IGoogleMobileAdsInterstitialClient
  {
    void CreateInterstitialAd(string adUnitId);
    void LoadAd(AdRequest request);
    bool IsLoaded();
    void ShowInterstitial();
    void DestroyInterstitial();
    void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
  }
}
