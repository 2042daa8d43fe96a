/*
 * Sets up one combat slot button, either a character slot or a magic slot, from the slot id stored
 * in PlayerPrefs for that type. A slot below the stored id gets the open look and no button. The
 * slot equal to it is the only clickable one, and slots above it are masked and locked. Clicking
 * pushes a BuySlotContext carrying the unlock config id at this slot's index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightCharacterSelectSlot : MonoBehaviour
{
    private Button actionButton;
    private Image maskObj;
    private GameObject lockObj;

    private int currentCombatCharacterSlotId = 0;
    private int currentCombatMagicSlotId = 0;

    private List<EmbattleUnlockSlotData> embattleUnlockSlotDataList;
    private List<EmbattleUnlockMagicSlotData> embattleUnlockMagicSlotDataList;

    public void Initialize(FightCombatSlotType fightCombatSlotType, int id)
    {
        actionButton = GetComponent<Button>();
        maskObj = transform.Find("mask").GetComponent<Image>();
        lockObj = transform.Find("lock").gameObject;

        // Both unlock lists are cached so the click handler can index them later by slot id.
        embattleUnlockSlotDataList = StrategyGameData.Instance.embattleUnlockConfig.EmbattleUnlockDataList;
        embattleUnlockMagicSlotDataList = StrategyGameData.Instance.embattleUnlockConfig.EmbattleUnlockMagicDataList;
        Sprite[] mysprite = WiardGameData.Instance.UISpriteArray.mySprites;
        if (fightCombatSlotType == FightCombatSlotType.Character) {
            // GetInt yields 0 when the key is absent, so on a fresh profile slot 0 is the
            // clickable one. With a stored 2, slot 1 looks open, slot 2 is clickable and slot 3 is
            // masked.
            currentCombatCharacterSlotId = PlayerPrefs.GetInt("CurrentCombatCharacterSlotId");
            if (id == currentCombatCharacterSlotId) {
                actionButton.enabled = true;
                maskObj.gameObject.SetActive(false);
                lockObj.SetActive(true);
                actionButton.image.sprite = mysprite[11];
                maskObj.sprite = mysprite[11];
            }
            else if (id < currentCombatCharacterSlotId) {
                // Lower slots are disabled and show neither mask nor lock, and they use
                // mySprites[10] instead of [11].
                actionButton.enabled = false;
                maskObj.gameObject.SetActive(false);
                lockObj.SetActive(false);
                actionButton.image.sprite = mysprite[10];
                maskObj.sprite = mysprite[10];
            }
            else if (id > currentCombatCharacterSlotId) {
                actionButton.enabled = false;
                maskObj.gameObject.SetActive(true);
                lockObj.SetActive(true);
                actionButton.image.sprite = mysprite[11];
                maskObj.sprite = mysprite[11];
            }
        }
        else {
            // Every type other than Character takes this path, with its own stored id.
            currentCombatMagicSlotId = PlayerPrefs.GetInt("CurrentCombatMagicSlotId");
            if (id == currentCombatMagicSlotId) {
                actionButton.enabled = true;
                maskObj.gameObject.SetActive(false);
                lockObj.SetActive(true);
                actionButton.image.sprite = mysprite[11];
                maskObj.sprite = mysprite[11];
            }
            else if (id < currentCombatMagicSlotId) {
                actionButton.enabled = false;
                maskObj.gameObject.SetActive(false);
                lockObj.SetActive(false);
                actionButton.image.sprite = mysprite[10];
                maskObj.sprite = mysprite[10];
            }
            else if (id > currentCombatMagicSlotId) {
                actionButton.enabled = false;
                maskObj.gameObject.SetActive(true);
                lockObj.SetActive(true);
                actionButton.image.sprite = mysprite[11];
                maskObj.sprite = mysprite[11];
            }                
        }

        // Clearing first keeps repeated Initialize calls from stacking handlers on the same
        // button.
        actionButton.onClick.RemoveAllListeners();
        // The lambda captures the type and the id. The id must be a valid index into the matching
        // unlock list, or the lookup throws when the click fires.
        actionButton.onClick.AddListener(() => {
            if (fightCombatSlotType == FightCombatSlotType.Character) {
                Singleton<ContextManager>.Instance.Push(new BuySlotContext(fightCombatSlotType, embattleUnlockSlotDataList[id].id));
            }
            else {
                Singleton<ContextManager>.Instance.Push(new BuySlotContext(fightCombatSlotType, embattleUnlockMagicSlotDataList[id].id));
            }
        });
    }
}
