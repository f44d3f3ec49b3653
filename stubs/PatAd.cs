// Stand-in for the ad service: prints the ads it would show; the rewarded video is always ready and watched.
using System;
using UnityEngine;

public class PatAd
{
    public static PatAd Instance = new PatAd();

    public void ShowInterstitial(bool b) => Debug.Log("Ad: interstitial");
    public bool IsRewardedVideoReady() => true;

    public void ShowRewardedVideo(Action onWatched)
    {
        Debug.Log("Ad: rewarded video");
        onWatched();
    }
}
