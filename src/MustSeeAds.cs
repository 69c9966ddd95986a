/*
 * Passes an ad request straight on to AdsManager, then calls Close, which does nothing.
 */
using UnityEngine;

public class MustSeeAds : MonoBehaviour
{

    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void Open(AdsType type)
    {

        SeeAdsEvent(type);
    }

    public void Close()
    {
    }

    void SeeAdsEvent(AdsType type)
    {
        AdsManager.Instance.PalyAds(type);
        Close();
    }
}
