/*
 * A pooled character entry for the fight selection list. InitOnce caches its child widgets and
 * wires the click once. Init binds a character id, the CD text, the portrait and a starting state.
 * RefreshStatus then switches among the four states by scaling the mask, check and lock images. A
 * click passes the entry itself to the callback given in Init, so the owner can read CharacterId
 * and Status and decide the next state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightCharacterSelectItem : PoolObject
{
    /// <summary>
    /// Selected and Candidate look identical here; only the stored Status tells them apart.
    /// </summary>
    public enum FightCharacterSelectItemStatus
    {
        Locked,
        UnSelected,
        Selected,
        Candidate,
    }

    // 当前状态
    private FightCharacterSelectItemStatus status;
    private Transform maskTra;
    private Transform checkTra;
    private Button clickButton;
    private String characterId;
    private Transform lockImg;
    private Image playerImage;
    private Text cdTimeText;

    // 回调
    private Action<FightCharacterSelectItem> callback;

    public FightCharacterSelectItemStatus Status => status;
    public string CharacterId => characterId;

    /// <summary>
    /// Widgets are found by position and path, so the prefab must keep image, mask and check as the
    /// first three children of child 0, plus the paths Image/Image/Text and button_player/lock. A
    /// missing path makes Find return null and the GetComponent call throw.
    /// </summary>
    public override void InitOnce()
    {
        base.InitOnce();

        clickButton = gameObject.GetComponentInChildren<Button>();
        // Because the listener is added here rather than in Init, a reused entry gains no extra
        // listener each time Init runs.
        clickButton.onClick.AddListener(OnSelectedButtonClick);
        playerImage = this.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        maskTra = this.transform.GetChild(0).GetChild(1);
        checkTra = this.transform.GetChild(0).GetChild(2);
        cdTimeText = this.transform.Find("Image/Image/Text").GetComponent<Text>();
        lockImg = this.transform.Find("button_player/lock");
    }

    /// <summary>
    /// Must follow InitOnce, since it writes into the cached widgets; characterId must be a key of
    /// characterDataDictionary or the indexer throws.
    /// </summary>
    public void Init(string characterId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectItem> callback)
    {
        this.status = status;
        this.characterId = characterId;
        this.callback = callback;
        int spriteIndex = 0;
        // The number shown is the fighter's CDTime.
        cdTimeText.text = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].CDTime.ToString();
        // The guard keeps IndexOf's -1 out of the sprite array. If the config entry sits third in
        // characterDataList, spriteIndex is 2 and playerSprites[2] is used; if it is absent, the
        // first sprite is shown.
        if(StrategyGameData.Instance.characterDataConfig.characterDataList.Contains(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId])) {
            spriteIndex = StrategyGameData.Instance.characterDataConfig.characterDataList.IndexOf(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId]);
        }
        playerImage.sprite = WiardGameData.Instance.UISpriteArray.playerSprites[spriteIndex];
        // A pooled entry reused for another state gets that state's scales and raycast flags, as in
        // RefreshStatus.
        switch (status)
        {
            // Locked sets only the mask's raycast flag, so the check image keeps whatever
            // raycastTarget an earlier state left.
            case FightCharacterSelectItemStatus.Locked:  // 关闭
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.one;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            case FightCharacterSelectItemStatus.UnSelected:  // 打开
                RefreshStatus(status);
                break;
            case FightCharacterSelectItemStatus.Selected:  // 选择
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.one * 0.7f;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = true;
                maskTra.GetComponent<Image>().raycastTarget = true;
                break;
            case FightCharacterSelectItemStatus.Candidate:// 候选
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.one * 0.7f;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = true;
                maskTra.GetComponent<Image>().raycastTarget = true;
                break;
        }
    }

    /// <summary>
    /// Init has to run first, since callback is only assigned there.
    /// </summary>
    public void OnSelectedButtonClick()
    {
        callback(this);
    }

    /// <summary>
    /// Scale zero hides an image while leaving its GameObject active; the check shows at 0.7 of
    /// full size in the Selected and Candidate states.
    /// </summary>
    public void RefreshStatus(FightCharacterSelectItemStatus status)
    {
        this.status = status;
        switch (status) {
            case FightCharacterSelectItemStatus.Locked:  // 关闭
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.one;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            case FightCharacterSelectItemStatus.UnSelected:  // 打开
                // UnSelected hides all three overlays and turns off both raycast flags, leaving
                // the bare portrait.
                checkTra.localScale = Vector3.zero;
                maskTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = false;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            case FightCharacterSelectItemStatus.Selected:  // 选择
                checkTra.localScale = Vector3.one * 0.7f;
                maskTra.localScale = Vector3.one;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = true;
                maskTra.GetComponent<Image>().raycastTarget = true;
                break;
            case FightCharacterSelectItemStatus.Candidate:// 候选
                checkTra.localScale = Vector3.one * 0.7f;
                maskTra.localScale = Vector3.one;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = true;
                maskTra.GetComponent<Image>().raycastTarget = true;
                break;
        }
    }

}
