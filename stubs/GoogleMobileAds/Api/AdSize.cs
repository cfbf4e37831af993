// A stand-in for the ad plug-in's part that the game's copy lacks: no ad is served here.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The size of a banner; the stand-in clients only pass it on.
    /// </summary>
    public class AdSize
    {
    }
}
