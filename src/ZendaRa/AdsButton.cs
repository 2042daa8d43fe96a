/*
 * Wires a button to a rewarded ad: a click shows the ad at once if one is ready, and otherwise
 * starts a coroutine that checks once per second until an ad is ready, then shows it. While it
 * waits, an optional child Text named "notice" shows a counter. Init must run before any click,
 * because it finds the Button, stores the finish callback and adds the click listener.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

namespace ZendaRa
{
    public class AdsButton : MonoBehaviour
    {
        private Button button;
        private System.Action adsFinishCallback;
        private WaitForSeconds wait;
        private Coroutine loadAdsCoroutine;
        private Text loadingAdsNoticeText;
        int adsLoadingTime;

        public void Init(System.Action adsFinishCallback)
        {
            this.button = GetComponent<Button>();
            this.adsFinishCallback = adsFinishCallback;
            this.button.onClick.AddListener(OnButtonClick);
            this.wait = new WaitForSeconds(1f);
            var notice=transform.Find("notice")    ;
            if(notice!=null) {
                loadingAdsNoticeText=notice.GetComponent<Text>();
                loadingAdsNoticeText.gameObject.SetActive(false);
            }
        }

        private void OnButtonClick()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // A wait is already running, so this click is ignored rather than starting a second
            // wait or showing the ad twice.
            if (loadAdsCoroutine != null)
            {
                return;
            }

            if (PluginManager.Instance.IsRewardedAdsReady())
            {
                PluginManager.Instance.ShowRewardAds(adsFinishCallback);
            }
            else
            {
                if (loadAdsCoroutine == null)
                {
                    loadAdsCoroutine = StartCoroutine(LoadAds());
                }
            }
        }

        private IEnumerator LoadAds()
        {
            while (!PluginManager.Instance.IsRewardedAdsReady())
                {
                if (loadingAdsNoticeText != null)
                {
                    loadingAdsNoticeText.gameObject.SetActive(true);
                    // Post-increment shows "ads loading 0", then 1, 2 and so on, once per second;
                    // only OnDisable resets the count, so a later wait carries on from the last
                    // number.
                    loadingAdsNoticeText.text="ads loading "+adsLoadingTime++;
                }
                    yield return wait;
                }

            if (loadingAdsNoticeText != null) loadingAdsNoticeText.gameObject.SetActive(false);
            PluginManager.Instance.ShowRewardAds(adsFinishCallback);
        // Clearing the handle after the ad is shown lets the next click show an ad or wait again.
        loadAdsCoroutine = null;
        }
        /// <summary>
        /// Hides the notice, resets the counter and clears the handle, so a click after re-enabling
        /// can start a new wait.
        /// </summary>
        void OnDisable() {
            loadAdsCoroutine = null;
            if (loadingAdsNoticeText!=null) loadingAdsNoticeText.gameObject.SetActive(false);
            adsLoadingTime=0;
        }
    }
}
