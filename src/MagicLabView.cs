using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The magic skills (attacks of type Skill), one row each from the Items/Item template: the price
/// is the skill's next SkillLevelData row, keyed as CharacterHurtBox keys it (id plus the level
/// after it, two digits); paid with gold, AttackData.Level rises by one (saved). Without a next
/// row the button shows full level on the current row.
/// </summary>
public class MagicLabView : BaseView
{
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    /// <summary>
    /// The guide opens this screen twice (steps 15001 and 21001); when the upper one closes it
    /// destroys the view, and the one below comes back as a fresh copy to fill.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        Refresh();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Singleton<UIManager>.Instance.DestroySingleUI(context.ViewType);
    }

    private void Refresh()
    {
        Transform template = transform.Find("Items/Item");
        foreach (AttackData skill in StrategyGameData.Instance.attackDataConfig.attackDataList.Where(a => a.attackType == AttackType.Skill))
        {
            Transform item = template.parent.Find(skill.id);
            if (item == null)
            {
                item = Instantiate(template, template.parent);
                item.name = skill.id;
                item.gameObject.SetActive(true);
            }
            string key = skill.id + (skill.Level + 2).ToString("D2");
            bool isFullLevel = !StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary.ContainsKey(key);
            SkillLevelData next = StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[isFullLevel ? skill.id + (skill.Level + 1).ToString("D2") : key];
            item.Find("Name").GetComponent<Text>().text = skill.name;
            item.Find("Level").GetComponent<Text>().text = (skill.Level + 1).ToString();
            item.Find("ButtonCoin").GetComponent<ButtonCoin>().Init(next, () => { skill.Level += 1; Refresh(); }, isFullLevel);
        }
    }
}
