// Stand-ins for the ad (ConsoliAds) and analytics (GameAnalytics) services: no network, each call
// writes one line saying what it was asked.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("[Ads] ShowInterstitial " + sceneIndex);
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Console.WriteLine("[Analytics] NewProgressionEvent " + progressionStatus + " " + progression01 + " " + progression02);
        }
    }
}
