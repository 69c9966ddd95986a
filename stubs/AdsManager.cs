// Stand-in for the ad network's manager: no ad service is rebuilt. It writes a line to the engine's
// log for each ad that it shows, and a reward ad counts as watched to the end, so it grants the
// reward.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    /// <summary>
    /// Nothing is loaded ahead: every ad is ready.
    /// </summary>
    public void Ready()
    {
    }

    public void PalyAds(AdsType type)
    {
        Debug.Log("ad shown: " + type);
        if (type == AdsType.AdsType_rewardAd)
        {
            Game.Instance.FinishRewardShow();
        }
    }
}
