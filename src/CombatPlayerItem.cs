/*
 * Shows one fight candidate's portrait with a repeating skill cooldown. Init binds the child
 * widgets and reads the character's CDTime. Update drains the mask image over that time, and a
 * coroutine counts whole seconds down in the text. When the mask empties, Update refills it and
 * restarts the count, so the cycle repeats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using System;
using ZendaRa;

public class CombatPlayerItem : MonoBehaviour
{
    bool isSkillCooling = true;//判断技能已经冷却
    Button combatPlayerBtn;
    Image playerIcon;
    int index;
    CharacterData characterData;
    List<string> fightCandidateList;//战斗候选列表
    List<CharacterData> characterDataList;

    Image iconMask;

    float skillCoolTime;
    float fullSkillCoolTime;
    Text SkillCoolTimeText;
    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_BORN, OnCharacterBorn);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_BORN, OnCharacterBorn);
    }

    void OnCharacterBorn(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Init must run before the first Update, because this method reads iconMask and
    /// fullSkillCoolTime.
    /// </summary>
    void Update()
    {
        if (!this.isSkillCooling)//当技能不处于冷却期则重置蒙版遮罩，重置时间
        {
            iconMask.fillAmount = 1f;
            isSkillCooling = true;
            // Starting and stopping the coroutine by name lets the running count be stopped before
            // the restart; StopCoroutine with a string only stops coroutines that were started
            // with that string.
            StopCoroutine("CoolDownTime");
            skillCoolTime = fullSkillCoolTime;
            StartCoroutine("CoolDownTime");
        }
        if (isSkillCooling)//当处于冷却状态时
        {
            // E.g. with fullSkillCoolTime 5 the mask loses 0.2 per second and reaches the 0.01
            // cutoff after about 4.95 s.
            iconMask.fillAmount -= 1f / fullSkillCoolTime * Time.deltaTime;
            if (this.iconMask.fillAmount <= 0.01f)
            {
                this.iconMask.fillAmount = 0f;
                isSkillCooling = false;
            }
        }
    }

    /// <summary>
    /// 技能冷却时间控制 每秒刷新时间
    /// </summary>
    IEnumerator CoolDownTime()
    {
        // The loop runs while the time is non-negative, so 5 shows 5, 4, 3, 2, 1, 0 and then ends.
        while (skillCoolTime >= 0)
        {
            SkillCoolTimeText.text = ((int)skillCoolTime).ToString();
            yield return Yielders.GetWaitForSeconds(1);//每间隔1S刷新时间
            skillCoolTime--;
        }
    }


    public void Init(int index)
    {
        SkillCoolTimeText = transform.Find("Text").GetComponent<Text>();
        playerIcon = transform.Find("icon").GetComponent<Image>();
        iconMask = transform.Find("mask").GetComponent<Image>();

        characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
        fightCandidateList = FightView.Instance.fightCandidateList;

        characterData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[fightCandidateList[index]];

        // The config list and playerSprites are treated as parallel: the sprite at the index of
        // the matching id is used, and with no match the icon and the cooldown stay unchanged.
        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (characterDataList[i].Id == fightCandidateList[index])
            {
                playerIcon.sprite = WiardGameData.Instance.UISpriteArray.playerSprites[i];
                skillCoolTime = characterDataList[i].CDTime;
                fullSkillCoolTime = skillCoolTime;
            }
        }

        StartCoroutine("CoolDownTime");

        OnEnergyChanged(null, null);
    }

    void OnEnergyChanged(object sender, EventArgs args)
    {

    }

    void OnClick()
    {
        
    }
}
