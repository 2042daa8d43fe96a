/*
 * Backs one skill button in the fight UI. Init binds the child widgets and reads the skill chosen
 * by index from FightView's combatSkillList. Update greys the button and turns the cost red
 * whenever the skill cannot be used. OnPointerDown records the same check in currentEnergyEnough
 * and plays a tone. The getters give other code the skill's config values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using System;

public class CombatSkillItem : MonoBehaviour, IPointerDownHandler
{
    Text mpConsumeText;
    Button combatPlayerBtn;
    Image skillIcon;
    int index;
    AttackData attackData;
    Color originalMpConsumeColor;//原始能量消耗颜色
    List<string> skillCandidateList;//战斗可选技能列表
    List<AttackData> attackDataList;//数据库技能列表

    public bool currentEnergyEnough;//技能是否可用 默认为不可用

    readonly Color combatPlayerBtnChangeColor = new Color(50f/255, 50f / 255, 50f / 255);//技能按钮及图标不可用颜色
    readonly Color combatPlayerBtnOriginalColor = new Color(1f, 1f, 1f);//技能按钮及图标可用颜色

    public void Init(int index)
    {
        mpConsumeText = transform.Find("Image/Text").GetComponent<Text>();
        combatPlayerBtn = transform.Find("button_player").GetComponent<Button>();
        skillIcon = transform.Find("icon").GetComponent<Image>();
        // Saved so that Update can restore the cost text's color after it has been shown in red.
        originalMpConsumeColor = mpConsumeText.color;

        attackDataList = StrategyGameData.Instance.attackDataConfig.attackDataList;
        skillCandidateList = FightView.Instance.combatSkillList;

        attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[skillCandidateList[index]];

        // attackDataList and skillIcons are treated as parallel: the icon at the index of the
        // matching id is used. With several matches the last one wins, and with none the icon is
        // left as it is.
        for (int i = 0; i < attackDataList.Count; i++)
        {
            if (attackDataList[i].id == skillCandidateList[index])
            {
                skillIcon.sprite = WiardGameData.Instance.UISpriteArray.skillIcons[i];
            }
        }

        mpConsumeText.text = attackData.energyConsume + "";
    }

    public string GetSkillId()
    {
        return attackData.id;
    }

    /// <summary>
    /// This getter and the preview getters below look the skill up again in attackDataDictionary by
    /// its id, instead of reading attackData.
    /// </summary>
    public AttackType GetSkillAttackType()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].attackType;
    }

    public AttackTeamType GetSkillAttackTeamType()
    {
        // Uses the first '|'-separated id in segments as the damage box key, e.g. "A|B" returns
        // box A's attackTeamType.
        return StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].segments.Split('|')[0]].attackTeamType;
    }

    public Vector2 GetSkillOffset()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewOffset;
    }

    public Vector2 GetSkillColliderOffset()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderOffset;
    }

    public Vector2 GetSkillColliderSize()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderSize;
    }

    public float GetSkillColliderAngle()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderAngle;
    }

    void Update()
    {
        // A skill is usable only with enough energy and SceneController's isSkillRelease set;
        // equality counts as enough, so 30 energy covers a cost of 30. OnPointerDown applies the
        // same test.
        if (FightSceneManager.Instance.CurrentEnergy >= attackData.energyConsume && SceneController.Instance.isSkillRelease)
        {
            combatPlayerBtn.image.color = combatPlayerBtnOriginalColor;
            skillIcon.color = combatPlayerBtnOriginalColor;
            mpConsumeText.color = originalMpConsumeColor;
        }
        else
        {
            combatPlayerBtn.image.color = combatPlayerBtnChangeColor;
            skillIcon.color = combatPlayerBtnChangeColor;
            mpConsumeText.color = Color.red;
        }
    }

    public void OnPointerDown(PointerEventData eventData) 
    {
        if (FightSceneManager.Instance.CurrentEnergy >= attackData.energyConsume && SceneController.Instance.isSkillRelease)
        {
            ZendaRa.AudioManager.Instance.PlayTone("dianji");//播放"点击"音效
            // Set on every press, so the flag reflects the state at the latest press only.
            currentEnergyEnough = true;
        }
        else
        {
            currentEnergyEnough = false;
            ZendaRa.AudioManager.Instance.PlayTone("bunengdian");//播放"不能点"音效
        }
    }
}
