/*
 * Turns a Unity Button into a gold purchase for a ZendaRaObject's goldNeed. Init shows the cost
 * and colours it and its description red when profile.Gold is short and green otherwise, or gives
 * the button a disabled full-level look. It then installs a click listener that deducts goldNeed
 * and runs the success callback, or pushes a tip with key 14. While enabled, the component follows
 * the profile's goldRefreshEvent, whose handler recolours the cost from the current Gold.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;


namespace ZendaRa
{
    public class ButtonCoin : MonoBehaviour
    {
        public Text coinText;
        public Text coinDescribeText;
        public Image coinImg;
        /// <summary>
        /// The last non-null object passed to Init, which goldRefresh reads, so Init has to run
        /// before the event fires.
        /// </summary>
        private ZendaRaObject zendaRaObject;
        // The button's own sprite and label, put back when a full-level button is shown payable again.
        private Sprite sprite;
        private string text;
        private void OnEnable()
        {
            StrategyGameData.Instance.profile.goldRefreshEvent += goldRefresh;
        }
        private void OnDisable()
        {
            if (StrategyGameData.Instance != null)
            {
                StrategyGameData.Instance.profile.goldRefreshEvent -= goldRefresh;
            }
        }
        /// <summary>
        /// gap is ignored; the colour is recomputed from the current Gold, and a full-level
        /// (disabled) button keeps its white. Relies on Init having stored zendaRaObject.
        /// </summary>
        private void goldRefresh(int gap)
        {
            if (!GetComponent<Button>().enabled)
            {
                return;
            }
            if (StrategyGameData.Instance.profile.Gold < zendaRaObject.goldNeed)
            {
                coinText.color = Color.red;
                coinDescribeText.color = Color.red;
            }
            else
            {
                coinText.color = Color.green;
                coinDescribeText.color = Color.green;
            }
        }
        public void Init(ZendaRaObject zendaRaObject,Action successEvent, bool isFullLevel = false)
        {
            if (zendaRaObject == null)
            {
                return;
            }
            this.zendaRaObject = zendaRaObject;
            Button button = GetComponent<Button>();
            if (button == null)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }
            // Without coinText the display is left as it is, but the listener below is still
            // replaced.
            if (coinText != null)
            {
                // A button left at full level by an earlier Init is enabled and shown again.
                if (button.enabled)
                {
                    sprite = button.image.sprite;
                    // Stored only while the button is enabled, so the payable sprite and
                    // description survive a full-level Init and come back on the next payable one.
                    text = coinDescribeText.text;
                }
                button.enabled = true;
                button.image.sprite = sprite;
                coinDescribeText.text = text;
                coinText.gameObject.SetActive(true);
                coinImg.gameObject.SetActive(true);
                if (isFullLevel)
                {
                    button.enabled = false;
                    button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                    coinText.color = Color.white;
                    coinDescribeText.color = Color.white;
                    coinText.gameObject.SetActive(false);
                    coinImg.gameObject.SetActive(false);
                    coinDescribeText.text = LTLocalization.GetText("21");
                }
                else
                {
                    // Example: Gold 100 with goldNeed 120 gives red, and Gold 120 gives green,
                    // which matches the >= test on click.
                    if (StrategyGameData.Instance.profile.Gold < zendaRaObject.goldNeed)
                    {
                        coinText.color = Color.red;
                        coinDescribeText.color = Color.red;
                    }
                    else
                    {
                        coinText.color = Color.green;
                        coinDescribeText.color = Color.green;
                    }
                    coinText.text = zendaRaObject.goldNeed + "";
                }
            }
            // Clears only listeners added from script, so repeated Init calls leave a single
            // handler.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone("UI_Click");
                // Example: with Gold 150 and goldNeed 120, Gold becomes 30 before successEvent
                // runs; with Gold 100, nothing is deducted and the tip is pushed.
                if (StrategyGameData.Instance.profile.Gold >= zendaRaObject.goldNeed)
                {
                    StrategyGameData.Instance.profile.Gold -= zendaRaObject.goldNeed;
                    if (successEvent != null)
                    {
                        successEvent();
                    }
                }
                else
                {
                    ContextManager.Instance.Push(new CommonTipContext("14", false));
                }
            });
        }
    }
}
