/*
 * Turns a Unity Button into a purchase paid with the profile's shared ad count
 * (StrategyGameData.Instance.profile.AdsCount) instead of currency. Init shows the object's
 * adsNeed as the cost and colours the cost and label red when the count is short and green when it
 * is enough, or it gives the button a disabled full-level look instead. Init then installs one
 * click listener that deducts adsNeed and runs the caller's success callback, or pushes a tip when
 * the count is too low. While the component is enabled it listens to the profile's
 * AdsFinishedEvent, so adsRefresh recolours the cost whenever the profile raises that event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;


namespace ZendaRa
{
    public class ButtonAds : MonoBehaviour
    {
        /// <summary>
        /// Shows the cost number (adsNeed); it is hidden in the full-level state.
        /// </summary>
        public Text adsCoinText;
        /// <summary>
        /// The button's label; its colour always follows adsCoinText, and in the full-level state
        /// it holds the text for localization key 21.
        /// </summary>
        public Text adsText;
        /// <summary>
        /// Icon beside the cost, hidden and shown together with adsCoinText.
        /// </summary>
        public Image coinImg;
        /// <summary>
        /// The last non-null object passed to Init; adsRefresh compares its base adsNeed with the
        /// profile count.
        /// </summary>
        private ZendaRaObject zendaRaObject;
        // The button's own sprite and label, put back when a full-level button is shown payable again.
        private Sprite sprite;
        private string text;
        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the handler registered only
            // while the button is active. Unlike OnDisable, this line assumes Instance exists.
            StrategyGameData.Instance.profile.AdsFinishedEvent += adsRefresh;
        }
        private void OnDisable()
        {
            // If Instance is null, nothing is unsubscribed and no exception is thrown.
            if (StrategyGameData.Instance != null)
            {
                StrategyGameData.Instance.profile.AdsFinishedEvent -= adsRefresh;
            }
        }
        /// <summary>
        /// Only recolours; the cost text stays as Init wrote it, and a full-level (disabled) button
        /// keeps its white. Relies on Init having stored zendaRaObject.
        /// </summary>
        private void adsRefresh()
        {
            // Init is the only code in this class that disables the Button, so a disabled
            // component means the last Init ran with isFullLevel.
            if (!GetComponent<Button>().enabled)
            {
                return;
            }
            // Example: AdsCount 2 with adsNeed 3 gives red, and AdsCount 3 gives green; equality
            // is already enough, which matches the >= test in the click listener.
            if (StrategyGameData.Instance.profile.AdsCount < zendaRaObject.adsNeed)
            {
                adsCoinText.color = Color.red;
                adsText.color = Color.red;
            }
            else
            {
                adsCoinText.color = Color.green;
                adsText.color = Color.green;
            }
        }
        /// <summary>
        /// Can be called again on the same button to show another object; each call rewrites the
        /// colours and replaces the click listener. isFullLevel disables the button and hides the
        /// cost instead of showing it; a later Init without it enables and shows them again.
        /// </summary>
        public void Init(ZendaRaObject zendaRaObject,Action successEvent, bool isFullLevel = false)
        {
            // A null object changes nothing: the previous object, colours and listener stay in
            // place.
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
            // Without adsText the display is left untouched, but the click listener below is still
            // replaced.
            if (adsText != null)
            {
                // A button left at full level by an earlier Init is enabled and shown again.
                if (button.enabled)
                {
                    // These are captured only while the button shows its payable look, so the
                    // full-level sprite and label never overwrite them. Example: Init(obj) stores
                    // sprite S; Init(obj, cb, true) swaps in mySprites[0] and disables the button;
                    // Init(obj2) skips the capture and restores S.
                    sprite = button.image.sprite;
                    text = adsText.text;
                }
                // The button is reset to the payable look first, so each case below only applies
                // its own differences.
                button.enabled = true;
                button.image.sprite = sprite;
                adsText.text = text;
                adsCoinText.gameObject.SetActive(true);
                coinImg.gameObject.SetActive(true);
                // Each case casts to its subclass and reads adsNeed through that type; apart from
                // that, the branches perform the same steps.
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        // as yields null for an object that is not CharacterData, while the other
                        // cases use a direct cast, which throws InvalidCastException instead.
                        CharacterData data = zendaRaObject as CharacterData;
                        if (isFullLevel)
                        {
                            // adsRefresh and the next Init test for a disabled component, not for
                            // interactable. A disabled Button also does not invoke onClick, so the
                            // listener below cannot spend ads in this state.
                            button.enabled = false;
                            // Every full-level branch uses the first sprite of the shared UI
                            // sprite array.
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            // This localized label replaces the stored one until a later payable
                            // Init restores it.
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < data.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            // The cost text is written only in the payable branch, so in the
                            // full-level state the hidden adsCoinText keeps whatever number it
                            // last held.
                            adsCoinText.text = data.adsNeed + "";
                        }
                        break;
                    case ZendaRaObjectType.CHARACTERGROW:
                        // The same steps as CHARACTER, reading adsNeed as CharacterGrowData.
                        CharacterGrowData growData = zendaRaObject as CharacterGrowData;
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < growData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = growData.adsNeed + "";
                        }
                        break;
                    case ZendaRaObjectType.WEAPON:
                        WeaponData weaponData = (WeaponData)zendaRaObject;
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < weaponData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = weaponData.adsNeed + "";
                        }
                        break;
                    case ZendaRaObjectType.EQUIPMENT:
                        EquipData equipData = (EquipData)zendaRaObject;
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < equipData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = equipData.adsNeed + "";
                        }
                        break;
                    case ZendaRaObjectType.COMBATSLOT:
                        EmbattleUnlockSlotData unlockSlotData = (EmbattleUnlockSlotData)zendaRaObject;
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < unlockSlotData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = unlockSlotData.adsNeed + "";
                        }
                        break;
                    case ZendaRaObjectType.COMBATMAGICSLOT:
                        // COMBATMAGICSLOT has a display case here, but the click listener has no
                        // case for it, so its clicks go through the listener's default branch.
                        EmbattleUnlockMagicSlotData unlockMagicSlotData = (EmbattleUnlockMagicSlotData)zendaRaObject;
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsText.color = Color.white;
                            adsCoinText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < unlockMagicSlotData.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = unlockMagicSlotData.adsNeed + "";
                        }
                        break;
                    default:
                        // Types without a dedicated case read adsNeed straight from the base
                        // ZendaRaObject.
                        if (isFullLevel)
                        {
                            button.enabled = false;
                            button.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            adsCoinText.color = Color.white;
                            adsText.color = Color.white;
                            adsCoinText.gameObject.SetActive(false);
                            coinImg.gameObject.SetActive(false);
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            // Reads the base adsNeed, the same field adsRefresh reads.
                            if (StrategyGameData.Instance.profile.AdsCount < zendaRaObject.adsNeed)
                            {
                                adsCoinText.color = Color.red;
                                adsText.color = Color.red;
                            }
                            else
                            {
                                adsCoinText.color = Color.green;
                                adsText.color = Color.green;
                            }
                            adsCoinText.text = zendaRaObject.adsNeed + "";
                        }
                        break;
                }
            }
            // RemoveAllListeners clears only listeners added from script, so repeated Init calls
            // never stack handlers; listeners set up in the Inspector remain.
            button.onClick.RemoveAllListeners();
            // Captures this call's zendaRaObject and successEvent. objectType is read again on
            // every click.
            button.onClick.AddListener(() =>
            {
                // The click sound plays even when the purchase fails.
                AudioManager.Instance.PlayTone("UI_Click");
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        CharacterData data = zendaRaObject as CharacterData;
                        // Example: with AdsCount 5 and adsNeed 3, the count drops to 2 and
                        // successEvent runs; with AdsCount 2, nothing is deducted and the tip is
                        // pushed instead.
                        if (StrategyGameData.Instance.profile.AdsCount >= data.adsNeed)
                        {
                            // The deduction happens before successEvent, so the callback already
                            // sees the reduced count.
                            StrategyGameData.Instance.profile.AdsCount -= data.adsNeed;
                            // This writes the same adsNeed again, not the remaining count, and the
                            // colours are not changed here.
                            adsCoinText.text = data.adsNeed + "";
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            // A CommonTipContext built with key 20 and true is pushed onto the
                            // ContextManager; the count is left untouched.
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.CHARACTERGROW:
                        // CHARACTERGROW, WEAPON, EQUIPMENT and COMBATSLOT follow the CHARACTER
                        // steps, each through its own subclass's adsNeed.
                        CharacterGrowData growData = (CharacterGrowData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= growData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= growData.adsNeed;
                            adsCoinText.text = growData.adsNeed + "";
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.WEAPON:
                        WeaponData weaponData = (WeaponData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= weaponData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= weaponData.adsNeed;
                            adsCoinText.text = weaponData.adsNeed + "";
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.EQUIPMENT:
                        EquipData equipData = (EquipData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= equipData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= equipData.adsNeed;
                            adsCoinText.text = equipData.adsNeed + "";
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    case ZendaRaObjectType.COMBATSLOT:
                        EmbattleUnlockSlotData unlockSlotData = (EmbattleUnlockSlotData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= unlockSlotData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= unlockSlotData.adsNeed;
                            adsCoinText.text = unlockSlotData.adsNeed + "";
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                    // Reached by COMBATMAGICSLOT and by any other type without a case; it reads
                    // the base adsNeed and, unlike the cases above, leaves adsCoinText as it is.
                    default:
                        if (StrategyGameData.Instance.profile.AdsCount >= zendaRaObject.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= zendaRaObject.adsNeed;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            ContextManager.Instance.Push(new CommonTipContext("20", true));
                        }
                        break;
                }
            });
        }
    }
}
