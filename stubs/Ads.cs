// Stand-ins for the ad and analytics services, which are not rebuilt: each call prints one line saying
// what was asked. No ad network is reachable, so nothing here makes a rewarded video available; when a
// test has set GameManager.isRewardedVideoAvailable, the video shown counts as watched and pays its reward.
using UnityEngine;

public static class UniversalAnalytics
{
    public static void LogScreenView(string screen)
    {
        Debug.Log("Screen view: " + screen);
    }
}

public class ShowCharboostMethods
{
    public static readonly ShowCharboostMethods instance = new ShowCharboostMethods();

    public void showCharboostInterstitial(string location)
    {
        Debug.Log("Interstitial ad asked at " + location);
    }
}

public class UnityAdsManager
{
    public static readonly UnityAdsManager instance = new UnityAdsManager();

    public void ShowVideoAd()
    {
        Debug.Log("Video ad asked");
    }
}

public class ShowAdmobMethods
{
    public static readonly ShowAdmobMethods instance = new ShowAdmobMethods();

    public void ShowAdmobRewardedVideo()
    {
        Debug.Log("Rewarded video ad shown");
        GameManager.instance.UpdateCurrencyStatus(GameUtils.VIDEO_AD_REWARD);
    }
}
