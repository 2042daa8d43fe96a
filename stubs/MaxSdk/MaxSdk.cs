// Stand-in for the ads network SDK behind the game's MaxAdsManager: ads are always ready, and a shown rewarded ad completes at once.
using System;
using UnityEngine;

public static class MaxSdk
{
    public static event Action<string> OnRewardedAdReceivedRewardEvent;
    public static event Action<string> OnRewardedAdHiddenEvent;
    public static event Action<string> OnInterstitialHiddenEvent;

    public static bool IsInitialized { get; private set; }

    public static void InitializeSdk() { IsInitialized = true; Debug.Log("[MaxSdk] initialised"); }

    public static void LoadRewardedAd(string adUnitId) { Debug.Log("[MaxSdk] load rewarded ad " + adUnitId); }
    public static bool IsRewardedAdReady(string adUnitId) { return true; }

    // The user watches to the end: the reward is granted, then the ad closes.
    public static void ShowRewardedAd(string adUnitId)
    {
        Debug.Log("[MaxSdk] show rewarded ad " + adUnitId + ": watched, reward granted");
        OnRewardedAdReceivedRewardEvent?.Invoke(adUnitId);
        OnRewardedAdHiddenEvent?.Invoke(adUnitId);
    }

    public static void LoadInterstitial(string adUnitId) { Debug.Log("[MaxSdk] load interstitial " + adUnitId); }
    public static bool IsInterstitialReady(string adUnitId) { return true; }
    public static void ShowInterstitial(string adUnitId)
    {
        Debug.Log("[MaxSdk] show interstitial " + adUnitId);
        OnInterstitialHiddenEvent?.Invoke(adUnitId);
    }

    public static void CreateBanner(string adUnitId) { Debug.Log("[MaxSdk] create banner " + adUnitId); }
    public static void ShowBanner(string adUnitId) { Debug.Log("[MaxSdk] show banner " + adUnitId); }
    public static void HideBanner(string adUnitId) { Debug.Log("[MaxSdk] hide banner " + adUnitId); }
}
