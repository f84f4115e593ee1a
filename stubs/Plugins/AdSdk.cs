// Stand-in for the IronSource ad SDK: rewarded videos play to the end, interstitials load and show by printing.
using System;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    public static bool VideoAvailableForTest = true;
    bool interstitialReady;

    public void init(string appKey) { Engine.Print("ads: init " + appKey); }
    public bool isRewardedVideoAvailable() { return VideoAvailableForTest; }

    public void showRewardedVideo()
    {
        Engine.Print("ads: rewarded video");
        Action done = null;
        // Always rewards with no ad shown, on the next frame, reward before close; the real SDK
        // rewards only finished videos, in either order.
        done = () =>
        {
            Engine.FrameUpdate -= done;
            IronSourceEvents.Watched(new IronSourcePlacement());
        };
        Engine.FrameUpdate += done;
    }

    public void loadInterstitial()
    {
        Engine.Print("ads: interstitial loaded");
        interstitialReady = true;
    }

    public bool isInterstitialReady() { return interstitialReady; }

    public void showInterstitial()
    {
        Engine.Print("ads: interstitial");
        interstitialReady = false;
    }
}

public class IronSourcePlacement
{
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void Watched(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
