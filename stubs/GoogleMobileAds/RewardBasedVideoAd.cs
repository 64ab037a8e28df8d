// Stand-in for GoogleMobileAds.Api.RewardBasedVideoAd (Google Mobile Ads plug-in): a plain stand-in; ads never load or show.
namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        RewardBasedVideoAd() { }
    }
}
