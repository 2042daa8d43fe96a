/*
 * Drives a reward-ad button that shows a progress bar and counter toward an object's adsNeed.
 * Refresh picks the counter: the object's own AdsFinished when privateAds is set, otherwise the
 * profile-wide AdsCount. Init stores the object and callback, draws the progress once, and
 * installs a click listener that asks PluginManager to show a rewarded ad. The ad's completion
 * callback raises the counters, redraws, runs the virtual OnAdsFinished hook and then the caller's
 * callback. OnEnable redraws, so a re-shown panel reflects counts that changed while it was
 * hidden.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;


namespace ZendaRa
{
    public class ButtonAdsProgress : MonoBehaviour
    {
        public Image progressBar;
        public Text progressText;
        private ZendaRaObject zendaRaObject;
        /// <summary>
        /// Read when an ad completes, not when the listener is built, so a later Init replaces the
        /// callback even for an ad already showing.
        /// </summary>
        private Action adsFinishedEvent;
        private void OnEnable()
        {
            // Before Init, zendaRaObject is null and Refresh returns without touching the UI.
            Refresh();
        }
        private void OnDisable()
        {
            
        }
        /// <summary>
        /// Example: 3 ads toward adsNeed 5 gives fillAmount 0.6 and the label "3/5". The float
        /// cast avoids integer division, which would give 0 until the goal is reached.
        /// </summary>
        public virtual void Refresh()
        {
            if(zendaRaObject == null)
            {
                return;
            }
            int adsCount = 0;
            if (zendaRaObject.privateAds)
            {
                adsCount = zendaRaObject.AdsFinished;
                if (progressBar != null)
                {
                    // Image clamps fillAmount to 0..1, so 7 of 5 simply fills the bar while the
                    // label still reads 7/5.
                    progressBar.fillAmount = (float)adsCount / zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = adsCount + "/" + zendaRaObject.adsNeed;
                }
            }
            else
            {
                adsCount = StrategyGameData.Instance.profile.AdsCount;
                if (progressBar != null)
                {
                    progressBar.fillAmount = (float)adsCount / zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = adsCount + "/" + zendaRaObject.adsNeed;
                }
            }
        }
        /// <summary>
        /// Empty hook, run on each completed ad after Refresh and before the Init callback, for
        /// subclasses to override.
        /// </summary>
        public virtual void OnAdsFinished()
        {
            
        }
        /// <summary>
        /// Needs a non-null zendaRaObject, because privateAds is read below. The branch is fixed at
        /// this call, so a later change to privateAds needs another Init.
        /// </summary>
        public virtual void Init(ZendaRaObject zendaRaObject,Action finishedEvent)
        {
            this.zendaRaObject = zendaRaObject;
            adsFinishedEvent = finishedEvent;
            Button button = GetComponent<Button>();
            if (button == null)
            {
                Debug.LogError("Ads Button 为空");
                return;
            }
            Refresh();
            button.onClick.RemoveAllListeners();
            if (zendaRaObject.privateAds)
            {
                button.onClick.AddListener(delegate ()
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    PluginManager.Instance.ShowRewardAds(() =>
                    {
                        // A private ad counts twice: once on the object and once on the shared
                        // profile count.
                        zendaRaObject.AdsFinished += 1;
                        StrategyGameData.Instance.profile.AdsCount += 1;
                        // The counters are updated before Refresh, so the bar already includes
                        // this ad.
                        Refresh();
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                        return;
                    });
                });
            }
            else
            {
                button.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    PluginManager.Instance.ShowRewardAds(() =>
                    {
                        StrategyGameData.Instance.profile.AdsCount += 1;
                        Refresh();
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                        return;
                    });
                });
            }
        }
    }
}
