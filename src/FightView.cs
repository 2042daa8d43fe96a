/*
 * Drives the fight screen's HUD. On entering it picks the stage or endless layout, builds one
 * combat player item per fight candidate and one skill item per skill candidate, and fills the
 * energy, gold, diamond and kill counters. While enabled it registers itself as Instance and
 * listens to game events: gold and diamond events rewrite the endless counters, and win or fail
 * events push the result screen for the current mode. LateUpdate keeps the energy text and fill
 * bar current every frame and the kill count every tenth frame. OnEnter and LateUpdate both rely
 * on the children InitOnce looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
using System.Text;

public class FightView : BaseView
{
    /// <summary>
    /// Set by OnEnable and reset to null by OnDisable, so it holds the last enabled view and is
    /// null once that view is disabled.
    /// </summary>
    public static FightView Instance = null;
    private Button pauseBtn;
    private Button moveLeftBtn, moveRightBtn;

    /// <summary>
    /// Refilled in OnEnter from the fight candidate config; its Count sets how many combat player
    /// items are built, and each item is given its index.
    /// </summary>
    [HideInInspector]
    public List<string> fightCandidateList; // 上阵
    /// <summary>
    /// Refilled in OnEnter from the skill candidate config, then copied element by element into
    /// combatSkillList.
    /// </summary>
    [HideInInspector]
    public List<string> fightSkillCandidateList; // 技能候补

    private GameObject normalObj;
    private GameObject endlessObj;
    private Text energyText;
    // Endless mode
    private Text endlessEnergyText;
    private Text endlessGoldText;
    private Text endlessDiamondText;
    private Text endlessKillCountText;

    private CircleCollider2D leftMoveCollider;
    private CircleCollider2D rightMoveCollider;

    private Transform parentTran, skillParentTran;

    [HideInInspector]
    public List<string> combatPlayerList;
    /// <summary>
    /// Recreated empty in each OnEnter and then filled from fightSkillCandidateList; skill items
    /// are built from its Count, so entry i matches the index passed to item i.
    /// </summary>
    [HideInInspector]
    public List<string> combatSkillList;

    /// <summary>
    /// Fill image under the energy header; LateUpdate sets its fillAmount to the energy ratio.
    /// </summary>
    private Image magicBlood;

    /// <summary>
    /// Pairs with OnDisable, which removes the same six handlers added here.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, OnGameFail);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_DIAMOND, OnDiamondChange);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_GOLD, OnGoldChange);

        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
    }

    private void OnDisable()
    {
        Instance = null;
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_FAIL, OnGameFail);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_DIAMOND, OnDiamondChange);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_GOLD, OnGoldChange);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
    }

    /// <summary>
    /// Resolves children by path relative to this view. Transform.Find returns null for a missing
    /// path, so a renamed child makes the chained transform or GetComponent call throw here. The
    /// pause button's click handler is also attached here.
    /// </summary>
    public override void InitOnce()
    {
        parentTran = transform.Find("box_combat").transform;
        skillParentTran = transform.Find("box_skill/box").transform;
        pauseBtn = transform.Find("Button_stop").GetComponent<Button>();
        pauseBtn.onClick.AddListener(OnClickButtonPause);

        normalObj = transform.Find("normal").gameObject;
        endlessObj = transform.Find("endless").gameObject;
        energyText = transform.Find("box_skill/magicdown/Text").GetComponent<Text>();

        endlessEnergyText = transform.Find("endless/box_energy/Text").GetComponent<Text>();
        endlessGoldText = transform.Find("endless/box_gold/Text").GetComponent<Text>();
        endlessDiamondText = transform.Find("endless/box_diamond/Text").GetComponent<Text>();
        endlessKillCountText = transform.Find("endless/killEnemyCount").GetComponent<Text>();
        magicBlood = transform.Find("box_skill/magicdown/up").GetComponent<Image>();
    }

    private void HidePauseBtn(object sender, EventArgs e)
    {
        pauseBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pushes the pause screen; PauseView pauses time when it enters and unpauses when it exits.
    /// </summary>
    private void OnClickButtonPause()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new PauseContext());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        // Both lists are recreated on each entry, so entries from an earlier fight do not carry
        // over.
        combatPlayerList = new List<string>();
        combatSkillList = new List<string>();

        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            normalObj.SetActive(true);
            endlessObj.SetActive(false);

            // In a stage the pause button shows only after the PlayerPrefs key "17001" has
            // been saved; other modes leave its active state unchanged.
            if (PlayerPrefs.HasKey("17001") == true)
            {
                pauseBtn.gameObject.SetActive(true);
            }
            else
            {
                pauseBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            normalObj.SetActive(false);
            endlessObj.SetActive(true);
        }

        // Resources.Load returns null when no asset is at the path, and the as-cast yields null
        // for a non-GameObject asset, so Instantiate below throws if a prefab is missing.
        string combatPlayerStr = "View/Common/combat_player";
        GameObject combatPlayerPrefab = Resources.Load(combatPlayerStr) as GameObject;

        string combatSkillStr = "View/Common/combat_skill";
        GameObject combatSkillPrefab = Resources.Load(combatSkillStr) as GameObject;

        fightCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
        fightSkillCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList;

        for (int i = 0; i < fightCandidateList.Count; i++)
        {
            GameObject playerItem = GameObject.Instantiate(combatPlayerPrefab);
            // SetParent keeps the world transform by default, which alters the local scale under a
            // scaled parent; resetting the scale to one gives each item its prefab size.
            playerItem.transform.SetParent(parentTran);
            playerItem.transform.localScale = Vector3.one;
            // Each item receives its position in fightCandidateList; for example, the third
            // candidate gets 2.
            playerItem.transform.GetComponent<CombatPlayerItem>().Init(i);
        }

        for (int i = 0; i < fightSkillCandidateList.Count; i++)
        {
            combatSkillList.Add(fightSkillCandidateList[i]);
        }

        for (int i = 0; i < combatSkillList.Count; i++)
        {
            GameObject skillItem = GameObject.Instantiate(combatSkillPrefab);
            skillItem.transform.SetParent(skillParentTran);
            // Skill items are shown at 1.1 times their prefab scale, while player items keep scale
            // one.
            skillItem.transform.localScale = Vector3.one * 1.1f;
            skillItem.transform.GetComponent<CombatSkillItem>().Init(i);
        }

        // The stage header truncates current energy and shows it over the configured maximum; for
        // example, 37.8 energy with a maximum of 100 shows "37/100".
        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            // 魔法能量值
            energyText.text = ((int)FightSceneManager.Instance.CurrentEnergy) + "/" + StrategyGameData.Instance.globalDataConfig.globalDataList[10].value;
        }
        else
        {
            // The endless layout shows energy without a maximum, plus running gold and diamond
            // totals and the kill count with the same label prefix as killText.
            endlessEnergyText.text = ((int)FightSceneManager.Instance.CurrentEnergy).ToString();

            endlessGoldText.text = DropPackManager.Instance.GetTotalGold() + "";
            endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond() + "";
            endlessKillCountText.text = LTLocalization.GetText("16") + ":   " + FightSceneManager.Instance.EndlessKillCount;
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    /// <summary>
    /// Rewrites the endless diamond counter on every CHANGE_DIAMOND event in any mode, though only
    /// outside stages is the endless layout shown.
    /// </summary>
    private void OnDiamondChange(object sender, EventArgs e)
    {
        endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond() + "";
    }

    /// <summary>
    /// Rewrites the endless gold counter on every CHANGE_GOLD event, in any mode.
    /// </summary>
    private void OnGoldChange(object sender, EventArgs e)
    {
        endlessGoldText.text = DropPackManager.Instance.GetTotalGold() + "";
    }

    /// <summary>
    /// Runs after every Update, so the header reflects energy changes made earlier in the same
    /// frame. Each builder is cleared with Remove(0, Length) before appending; otherwise each
    /// frame's text would pile onto the previous one.
    /// </summary>
    void LateUpdate()
    {
        energyTextBuilder.Remove(0, energyTextBuilder.Length);
        energyTextBuilder.Append((int)FightSceneManager.Instance.CurrentEnergy);
        energyTextBuilder.Append("/");
        energyTextBuilder.Append(energyMax);
        energyText.text = energyTextBuilder.ToString();

        // Energy over maximum; for example, 25 of 100 fills a quarter of the bar. Image clamps
        // fillAmount to 0 to 1, so energy above the maximum shows a full bar.
        magicBlood.fillAmount = FightSceneManager.Instance.CurrentEnergy / energyMax;

        // The kill count is rebuilt only on frames whose number is a multiple of 10, one frame in
        // ten, and it is written in every mode.
        if (Time.frameCount % 10 == 0)
        {
            endlessKillCountBuilder.Remove(0, endlessKillCountBuilder.Length);
            endlessKillCountBuilder.Append(killText);
            endlessKillCountBuilder.Append(FightSceneManager.Instance.EndlessKillCount);
            endlessKillCountText.text = endlessKillCountBuilder.ToString();
        }
    }

    private void OnCharacterDead(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A win opens WinContext only in a stage; other modes push no screen here.
    /// </summary>
    private void OnGameWin(object sender, EventArgs e)
    {
        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            Singleton<ContextManager>.Instance.Push(new WinContext());
        }
    }

    private void OnBaseAttack(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A loss shows FailContext in a stage and the stats screen in every other mode.
    /// </summary>
    private void OnGameFail(object sender, EventArgs e)
    {
        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            Singleton<ContextManager>.Instance.Push(new FailContext());
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new StatsContext());
        }
    }

    /// <summary>
    /// These capacities are only starting sizes; each builder grows when its text is longer.
    /// </summary>
    StringBuilder energyTextBuilder = new StringBuilder(7);
    StringBuilder endlessKillCountBuilder = new StringBuilder(12);
    /// <summary>
    /// Read when the view is constructed, so globalDataList must already hold at least 11 entries
    /// by then; the stage header in OnEnter reads the same entry.
    /// </summary>
    int energyMax = (int)StrategyGameData.Instance.globalDataConfig.globalDataList[10].value;
    /// <summary>
    /// Built once when the view is constructed, so the prefix LateUpdate writes keeps the text
    /// GetText returned at that moment.
    /// </summary>
    string killText = LTLocalization.GetText("16") + ":   ";
}
