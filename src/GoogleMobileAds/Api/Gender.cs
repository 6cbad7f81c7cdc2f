/*
 * Lists gender values, with Unknown available alongside Male and Female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,

        Male,

        Female
    }
}
