// Stand-in for the Google Mobile Ads plug-in: a request for an ad, handed to LoadAd.
namespace GoogleMobileAds.Api
{
  public class AdRequest
  {
  }
}
