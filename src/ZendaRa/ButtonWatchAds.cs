/*
 * Sets up a button that shows an ad: it shows a localized label, then gives AdsButton a callback
 * that adds one to the profile's AdsCount before running the caller's success action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa {
    public class ButtonWatchAds : MonoBehaviour {
        public Text buttonText;
        const string adsUnAvailableKey = "19";
        string adsAvailableKey="";
        public void Init(string ltlocalizationKey,Action successEvent) {
            adsAvailableKey = ltlocalizationKey;
            buttonText.text = LTLocalization.GetText(adsAvailableKey);
            AdsButton btn = this.GetComponent<AdsButton>();
            // The label is already set when no AdsButton is attached, so the button shows its text
            // but never grants the reward.
            if (btn == null) {
                Debug.LogError("Ads Button 为空");
                return;
            }
            btn.Init(() => {
                StrategyGameData.Instance.profile.AdsCount = StrategyGameData.Instance.profile.AdsCount + 1;
                if (successEvent != null) successEvent();
            });
        }
    }
}
