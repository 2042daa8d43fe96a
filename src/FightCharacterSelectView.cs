using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using ItemStatus = FightCharacterSelectItem.FightCharacterSelectItemStatus;
using SkillItemStatus = FightCharacterSelectSkillItem.FightCharacterSelectItemStatus;

/// <summary>
/// 出战选择: the fighters and magic skills to take into the battle, the combat slots that bound
/// them, and the start into the fight scene.
/// </summary>
public class FightCharacterSelectView : BaseView
{
    private const string ItemPath = "View/Common/FightCharacterSelectItem";
    private const string SkillItemPath = "View/Common/FightCharacterSelectSkillItem";
    private const string SlotPath = "View/Common/FightCharacterSelectSlot";

    private Transform playerParent, skillParent;
    private List<FightCharacterSelectSlot> slots = new List<FightCharacterSelectSlot>();
    private List<FightCharacterSelectSlot> magicSlots = new List<FightCharacterSelectSlot>();
    private List<GameObject> items = new List<GameObject>();

    // 出战的角色与魔法
    private List<string> team;
    private List<string> magicTeam;

    public override void InitOnce()
    {
        base.InitOnce();
        playerParent = transform.Find("box_player");
        skillParent = transform.Find("box_skill");
        EmbattleUnlockDataConfig config = StrategyGameData.Instance.embattleUnlockConfig;
        for (int i = 0; i < config.EmbattleUnlockDataList.Count; i++)
        {
            slots.Add(CreateSlot(transform.Find("box_slot"), config.EmbattleUnlockDataList[i].id));
        }
        for (int i = 0; i < config.EmbattleUnlockMagicDataList.Count; i++)
        {
            magicSlots.Add(CreateSlot(transform.Find("box_magicslot"), config.EmbattleUnlockMagicDataList[i].id));
        }
        transform.Find("Start").GetComponent<Button>().onClick.AddListener(OnClickStart);
    }

    /// <summary>
    /// Starts from the team saved by the last start and the magic the battle will use.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        team = PlayerPrefsX.GetStringArray(KeyCenter.FightCandidateConfigKey).Where(id => id != "").ToList();
        magicTeam = new List<string>(StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList);

        foreach (GameObject item in items)
        {
            ResourceManager.Instance.ReturnObjectToPool(item);
        }
        items.Clear();
        // The player's fighters are the carousel's (isMianViewDisplay). The keys, as a battle renames the hero's row.
        foreach (KeyValuePair<string, CharacterData> pair in StrategyGameData.Instance.characterDataConfig.characterDataDictionary)
        {
            if (!pair.Value.isMianViewDisplay)
            {
                continue;
            }
            ItemStatus status = !pair.Value.Unlock ? ItemStatus.Locked : team.Contains(pair.Key) ? ItemStatus.Selected : ItemStatus.UnSelected;
            FightCharacterSelectItem item = GetItem(ItemPath, playerParent, pair.Key).GetComponent<FightCharacterSelectItem>();
            item.Init(pair.Key, status, OnClickItem);
            item.RefreshStatus(status);
        }
        foreach (AttackData data in StrategyGameData.Instance.attackDataConfig.attackDataList)
        {
            if (data.attackType != AttackType.Skill)
            {
                continue;
            }
            SkillItemStatus status = !data.Unlock ? SkillItemStatus.Locked : magicTeam.Contains(data.id) ? SkillItemStatus.Selected : SkillItemStatus.UnSelected;
            FightCharacterSelectSkillItem item = GetItem(SkillItemPath, skillParent, data.id).GetComponent<FightCharacterSelectSkillItem>();
            item.InitMagic(data.id, status, OnClickSkillItem);
            item.RefreshStatus(status);
        }
        RefreshSlots();
    }

    /// <summary>
    /// Back from BuySlotView: a bought slot shows open.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        RefreshSlots();
    }

    /// <summary>
    /// A pooled entry at the end of the parent, named after its character or skill id.
    /// </summary>
    private GameObject GetItem(string path, Transform parent, string id)
    {
        GameObject obj = ResourceManager.Instance.GetObjectFromPool(path);
        obj.name = id;
        obj.transform.SetParent(parent);
        obj.transform.SetAsLastSibling();
        obj.transform.localScale = Vector3.one;
        items.Add(obj);
        return obj;
    }

    private FightCharacterSelectSlot CreateSlot(Transform parent, string id)
    {
        GameObject obj = Instantiate(Resources.Load<GameObject>(SlotPath), parent);
        obj.name = id;
        return obj.GetComponent<FightCharacterSelectSlot>();
    }

    private void RefreshSlots()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].Initialize(FightCombatSlotType.Character, i);
        }
        for (int i = 0; i < magicSlots.Count; i++)
        {
            magicSlots[i].Initialize(FightCombatSlotType.Magic, i);
        }
    }

    /// <summary>
    /// A selected fighter leaves the team; an unselected one joins while a slot is open.
    /// </summary>
    private void OnClickItem(FightCharacterSelectItem item)
    {
        AudioManager.Instance.PlayTone("UI_Click");
        if (item.Status == ItemStatus.Selected)
        {
            team.Remove(item.CharacterId);
            item.RefreshStatus(ItemStatus.UnSelected);
        }
        else if (item.Status == ItemStatus.UnSelected && team.Count < PlayerPrefs.GetInt("CurrentCombatCharacterSlotId"))
        {
            team.Add(item.CharacterId);
            item.RefreshStatus(ItemStatus.Selected);
        }
    }

    private void OnClickSkillItem(FightCharacterSelectSkillItem item)
    {
        AudioManager.Instance.PlayTone("UI_Click");
        if (item.Status == SkillItemStatus.Selected)
        {
            magicTeam.Remove(item.SkillId);
            item.RefreshStatus(SkillItemStatus.UnSelected);
        }
        else if (item.Status == SkillItemStatus.UnSelected && magicTeam.Count < PlayerPrefs.GetInt("CurrentCombatMagicSlotId"))
        {
            magicTeam.Add(item.SkillId);
            item.RefreshStatus(SkillItemStatus.Selected);
        }
    }

    /// <summary>
    /// Saves the team where the battle reads it and loads the fight; a stage battle plays the
    /// chapter table's stage at the level index (the last one once all are won).
    /// </summary>
    private void OnClickStart()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        PlayerPrefsX.SetStringArray(KeyCenter.FightCandidateConfigKey, team.ToArray());
        StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = new List<string>(team);
        StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList = new List<string>(magicTeam);
        foreach (KeyValuePair<string, CharacterData> pair in StrategyGameData.Instance.characterDataConfig.characterDataDictionary)
        {
            bool inTeam = team.Contains(pair.Key);
            if (pair.Value.InTeam != inTeam)
            {
                pair.Value.InTeam = inTeam;
            }
        }
        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            List<string> stageIds = StrategyGameData.Instance.chapterConfig.stageIdList;
            StrategyGameData.Instance.currentStageId = stageIds[Mathf.Min(FightCharacterSelectContext.curLevelIndex, stageIds.Count - 1)];
        }
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
    }
}
