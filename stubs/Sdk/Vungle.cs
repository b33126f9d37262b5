// Stand-in for the Vungle video-ad SDK: an advert is always available, and playing one finishes it
// as a completed view on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
    public double TimeWatched { get; set; }

    public double TotalDuration { get; set; }

    public bool IsCompletedView { get; set; }
}

public class Vungle
{
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string androidAppId, string iosAppId, string winAppId)
    {
        Debug.Log("Vungle init " + androidAppId);
    }

    public static bool isAdvertAvailable()
    {
        return true;
    }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        Debug.Log("Vungle playAd");
        EngineLoop.nextFrame.Add(() => onAdFinishedEvent?.Invoke(
            new AdFinishedEventArgs { TimeWatched = 15, TotalDuration = 15, IsCompletedView = true }));
    }
}
