using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa {
    /// <summary>
    /// Shows the diamond cost of one action and colours it red when unaffordable, green when
    /// affordable; Init must run before the button is enabled and refreshed.
    /// </summary>
    public class ButtonDiamond : MonoBehaviour {
        public Text coinText;
        public Text coinDescribeText;
        public Image  coinImg;
        ZendaRaObject zendaRaObject;
        // The button's own sprite and label, put back when a full-level button is shown payable again.
        Sprite sprite;
        string text;
        /// <summary>
        /// Subscribes on every enable so colours follow balance changes while visible; the handler
        /// reads zendaRaObject, which is null until Init succeeds.
        /// </summary>
        void OnEnable() {
            StrategyGameData.Instance.profile.diamondRefreshEvent += diamondRefresh;
        }
        void OnDisable() {
            // The data singleton may already be gone during scene teardown or quit, so only
            // unsubscribe when it still exists.
            if (StrategyGameData.Instance != null)
                StrategyGameData.Instance.profile.diamondRefreshEvent -= diamondRefresh;
        }
        /// <summary>
        /// The gap argument is ignored; the colour is recomputed from the current balance, and a
        /// full-level (disabled) button keeps its white.
        /// </summary>
        void diamondRefresh(int gap) {
            if (!GetComponent<Button>().enabled) return;
            if (StrategyGameData.Instance.profile.Diamond < zendaRaObject.diamondNeed) {
                coinText.color = Color.red;
                coinDescribeText.color = Color.red;
            } else {
                coinText.color = Color.green;
                coinDescribeText.color = Color.green;
            }
        }
        public void Init(ZendaRaObject zendaRaObject, Action successEvent, bool isFullLevel = false) {
           
            // A null object leaves any earlier listener and colours untouched.
            if (zendaRaObject == null) return;
            this.zendaRaObject = zendaRaObject;
            Button btn = this.GetComponent<Button>();

            if (btn == null) {
                Debug.LogError("CoinButton 为空");
                return;
            }
            if (coinText != null) {
                // A button left at full level by an earlier Init is enabled and shown again.
                if (btn.enabled) {
                    sprite = btn.image.sprite;
                    text = coinDescribeText.text;
                }
                btn.enabled = true;
                btn.image.sprite = sprite;
                coinDescribeText.text = text;
                coinText.gameObject.SetActive(true);
                coinImg.gameObject.SetActive(true);
                // Full level disables the button and hides the cost, so no click listener below
                // can spend diamonds.
                if (isFullLevel) {
                    btn.enabled = false;
                    btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                    coinText.color = Color.white;
                    coinDescribeText.color = Color.white;
                    coinText.gameObject.SetActive(false);
                    coinImg.gameObject.SetActive(false);
                    coinDescribeText.text = LTLocalization.GetText("21");
                }
                else
                {
                    if (StrategyGameData.Instance.profile.Diamond < zendaRaObject.diamondNeed) {
                        coinText.color = Color.red;
                        coinDescribeText.color = Color.red;
                    } else {
                        coinText.color = Color.green;
                        coinDescribeText.color = Color.green;
                    }
                    coinText.text = "" + zendaRaObject.diamondNeed;
                }
               
            }
            // Clear listeners first so repeated Init calls on a reused button do not charge twice
            // per click.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => {
                AudioManager.Instance.PlayTone("UI_Click");
                // Affordability is checked again at click time because the balance may have
                // changed since Init coloured the text.
                if (StrategyGameData.Instance.profile.Diamond >= zendaRaObject.diamondNeed) {
                    StrategyGameData.Instance.profile.Diamond -= zendaRaObject.diamondNeed;
                    // The cost is deducted before the success callback runs, so the callback sees
                    // the reduced balance.
                    if (successEvent != null) successEvent();
                } else {
                    Singleton<ContextManager>.Instance.Push(new CommonTipContext("13",false,false,true));
                    
                }
            });
        }
    }
}
