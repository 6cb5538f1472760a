/*
 * Where a banner ad is placed: the top or the bottom of the screen.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition {
        Top = 0,
        Bottom = 1
    }
}
