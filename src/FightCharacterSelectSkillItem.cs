/*
 * Mirrors the character entry for skills. InitOnce caches the widgets and hooks the button once,
 * and InitMagic binds a skill id, its energy cost text, its icon and a starting state.
 * RefreshStatus switches the overlays afterward. Clicking hands the entry to the callback from
 * InitMagic, which can read SkillId and Status to choose what happens next.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightCharacterSelectSkillItem : PoolObject
{
    /// <summary>
    /// This is a separate nested enum from the character entry's enum of the same name and members,
    /// so values of the two types are not interchangeable without a cast.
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
    private string skillId;
    private Transform lockImg;
    private Image skillImage;
    private Text energyConsumeText;

    // 回调
    private Action<FightCharacterSelectSkillItem> callback;

    public FightCharacterSelectItemStatus Status => status;
    public string SkillId => skillId;

    public override void InitOnce()
    {
        base.InitOnce();

        clickButton = gameObject.GetComponentInChildren<Button>();
        clickButton.onClick.AddListener(OnSelectedButtonClick);
        // Lookups rely on the same prefab layout as the character entry: image, mask and check as
        // the first three children of child 0, and the paths Image/Image/Text and
        // button_player/lock.
        skillImage = this.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        maskTra = this.transform.GetChild(0).GetChild(1);
        checkTra = this.transform.GetChild(0).GetChild(2);
        energyConsumeText = this.transform.Find("Image/Image/Text").GetComponent<Text>();
        lockImg = this.transform.Find("button_player/lock");
    }

    /// <summary>
    /// Needs InitOnce to have run; skillId must exist in attackDataDictionary or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public void InitMagic(string skillId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectSkillItem> callback)
    {
        this.status = status;
        this.skillId = skillId;
        this.callback = callback;
        int spriteIndex = 0;
        // The label shows the skill's energyConsume value from the attack config.
        energyConsumeText.text = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[skillId].energyConsume.ToString();
        // Falls back to icon 0 when the config entry is absent from attackDataList; an entry at
        // position 4 gives skillIcons[4].
        if(StrategyGameData.Instance.attackDataConfig.attackDataList.Contains(StrategyGameData.Instance.attackDataConfig.attackDataDictionary[skillId])) {
            spriteIndex = StrategyGameData.Instance.attackDataConfig.attackDataList.IndexOf(StrategyGameData.Instance.attackDataConfig.attackDataDictionary[skillId]);
        }
        skillImage.sprite = WiardGameData.Instance.UISpriteArray.skillIcons[spriteIndex];
        // A pooled entry reused for another state gets that state's scales and raycast flags, as in
        // RefreshStatus.
        switch (status)
        {
            case FightCharacterSelectItemStatus.Locked:  // 关闭
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.one;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            // UnSelected goes through RefreshStatus, which hides mask, check and lock and clears
            // both raycast flags.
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
    /// InitMagic must run first, since it is where callback is set.
    /// </summary>
    public void OnSelectedButtonClick()
    {
        callback(this);
    }

    public void RefreshStatus(FightCharacterSelectItemStatus status)
    {
        this.status = status;
        switch (status)
        {
            // As in InitMagic, Locked leaves the check image's raycast flag unchanged.
            case FightCharacterSelectItemStatus.Locked:  // 关闭
                maskTra.localScale = Vector3.one;
                checkTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.one;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            case FightCharacterSelectItemStatus.UnSelected:  // 打开
                checkTra.localScale = Vector3.zero;
                maskTra.localScale = Vector3.zero;
                lockImg.localScale = Vector3.zero;
                checkTra.GetComponent<Image>().raycastTarget = false;
                maskTra.GetComponent<Image>().raycastTarget = false;
                break;
            // Selected and Candidate apply the same scales and flags, so callers can tell them
            // apart only through Status.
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
