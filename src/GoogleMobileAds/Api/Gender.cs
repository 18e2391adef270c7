/*
 * Three gender values for the ads API: unknown, male and female.
 */
namespace GoogleMobileAds.Api
{
  public enum Gender {
    Unknown, Male, Female
  }
}
