// Stand-in for the Google Mobile Ads plug-in: the size of a banner, named by the banner client.
namespace GoogleMobileAds.Api
{
  public class AdSize
  {
  }
}
