using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Upgrades the base, character "998": the price is the next row of its growList, paid with gold
/// or ad credits; paid, Level rises by one (saved), and the battle reads the base's blood from it.
/// After the last row the buttons show full level. The view is destroyed on exit, so each opening
/// starts from fresh buttons.
/// </summary>
public class UpgradeCoreView : BaseView
{
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Show(GetCharacterData(context));
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Singleton<UIManager>.Instance.DestroySingleUI(context.ViewType);
    }

    protected virtual CharacterData GetCharacterData(BaseContext context)
    {
        return StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"];
    }

    protected virtual void OnUpgraded()
    {
    }

    private void Show(CharacterData data)
    {
        bool isFullLevel = data.Level >= data.growList.Count;
        CharacterGrowData next = data.growList[isFullLevel ? data.growList.Count - 1 : data.Level];
        transform.Find("Name").GetComponent<Text>().text = data.name;
        transform.Find("Level").GetComponent<Text>().text = (data.Level + 1).ToString();
        Action paid = () =>
        {
            data.Level += 1;
            OnUpgraded();
            Show(data);
        };
        transform.Find("ButtonCoin").GetComponent<ButtonCoin>().Init(next, paid, isFullLevel);
        transform.Find("ButtonAds").GetComponent<ButtonAds>().Init(next, paid, isFullLevel);
    }
}
