// A stand-in for the ad plug-in's part that the game's copy lacks: no ad is served here.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A request for an ad; the stand-in clients answer every one with a failed load.
    /// </summary>
    public class AdRequest
    {
    }
}
