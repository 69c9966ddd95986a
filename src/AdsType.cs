/// <summary>
/// Kinds of ad passed to AdsManager.PalyAds: reward, or full-screen video.
/// </summary>
public enum AdsType
{
    AdsType_rewardAd,
    AdsType_fullScreenVideoAd,
}
