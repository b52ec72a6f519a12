namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Screen anchor for a banner ad.
    /// </summary>
    public enum AdPosition {
        Top,  // AdMob SDK's default banner position. The banner is centered at the top of the screen.
        Bottom,  // The banner is centered at the bottom of the screen.
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
