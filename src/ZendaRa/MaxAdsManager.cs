using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The game's wrapper around the ads SDK (MaxSdk): one rewarded, one interstitial and one
    /// banner ad unit from PluginManagerConfig.
    /// </summary>
    public class MaxAdsManager
    {
        private PluginManagerConfig config;

        private Action rewardCallback;

        private bool dontShowAds;

        public MaxAdsManager(PluginManagerConfig config)
        {
            this.config = config;
            MaxSdk.OnRewardedAdReceivedRewardEvent += OnRewardedAdReceivedReward;
            MaxSdk.InitializeSdk();
            MaxSdk.LoadRewardedAd(config.rewardedAdUnitId);
            MaxSdk.LoadInterstitial(config.interstitialAdUnitId);
            MaxSdk.CreateBanner(config.bannerAdUnitId);
        }

        /// <summary>
        /// Shows an interstitial if one is ready, otherwise loads the next. Skipped after
        /// SetDontShowAds.
        /// </summary>
        public void RequestInterstitial(AdsPosition position)
        {
            if (dontShowAds)
            {
                return;
            }
            if (MaxSdk.IsInterstitialReady(config.interstitialAdUnitId))
            {
                Debug.Log("Interstitial at " + position);
                MaxSdk.ShowInterstitial(config.interstitialAdUnitId);
            }
            MaxSdk.LoadInterstitial(config.interstitialAdUnitId);
        }

        public void ShowBanner()
        {
            if (!dontShowAds)
            {
                MaxSdk.ShowBanner(config.bannerAdUnitId);
            }
        }

        public void HideBanner()
        {
            MaxSdk.HideBanner(config.bannerAdUnitId);
        }

        /// <summary>
        /// Shows a rewarded ad; cb runs when the SDK reports the reward. If none is ready, one is
        /// loaded and cb is not called.
        /// </summary>
        public void ShowRewardAds(Action cb)
        {
            if (!IsRewardedAdsReady())
            {
                MaxSdk.LoadRewardedAd(config.rewardedAdUnitId);
                return;
            }
            rewardCallback = cb;
            MaxSdk.ShowRewardedAd(config.rewardedAdUnitId);
        }

        public bool IsRewardedAdsReady()
        {
            return MaxSdk.IsRewardedAdReady(config.rewardedAdUnitId);
        }

        /// <summary>
        /// Stops interstitials and banners (rewarded ads stay, as the player asks for them).
        /// </summary>
        public void SetDontShowAds()
        {
            dontShowAds = true;
            HideBanner();
        }

        private void OnRewardedAdReceivedReward(string adUnitId)
        {
            if (adUnitId != config.rewardedAdUnitId)
            {
                return;
            }
            Action cb = rewardCallback;
            rewardCallback = null;
            if (cb != null)
            {
                cb();
            }
            MaxSdk.LoadRewardedAd(config.rewardedAdUnitId);
        }
    }
}
