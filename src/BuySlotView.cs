/*
 * On each entry the view looks up the unlock row for the context's slot type and id and hands it
 * to all three pay buttons as their price. Whichever payment goes through calls OnPaid, which
 * saves the slot id under the key for that slot type and pops the dialog.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 购买出战槽位: the slot's price in gold, diamonds or ads; a payment opens the slot and closes
/// the dialog.
/// </summary>
public class BuySlotView : BaseView
{
    private ButtonCoin buttonCoin;
    private ButtonDiamond buttonDiamond;
    private ButtonAds buttonAds;

    public override void InitOnce()
    {
        base.InitOnce();
        buttonCoin = transform.Find("ButtonCoin").GetComponent<ButtonCoin>();
        buttonDiamond = transform.Find("ButtonDiamond").GetComponent<ButtonDiamond>();
        buttonAds = transform.Find("ButtonAds").GetComponent<ButtonAds>();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        BuySlotContext buySlotContext = (BuySlotContext)context;
        EmbattleUnlockDataConfig config = StrategyGameData.Instance.embattleUnlockConfig;
        // Character slots come from EmbattleUnlockDataList and magic slots from
        // EmbattleUnlockMagicDataList; both are cast to ZendaRaObject so one variable can hold
        // either.
        ZendaRaObject slotData = buySlotContext.fightCombatSlotType == FightCombatSlotType.Character
            ? (ZendaRaObject)config.EmbattleUnlockDataList.Find(d => d.id == buySlotContext.id)
            : config.EmbattleUnlockMagicDataList.Find(d => d.id == buySlotContext.id);
        buttonCoin.Init(slotData, () => OnPaid(buySlotContext));
        buttonDiamond.Init(slotData, () => OnPaid(buySlotContext));
        buttonAds.Init(slotData, () => OnPaid(buySlotContext));
    }

    /// <summary>
    /// The slots below the saved slot id are open.
    /// </summary>
    private void OnPaid(BuySlotContext context)
    {
        string key = context.fightCombatSlotType == FightCombatSlotType.Character ? "CurrentCombatCharacterSlotId" : "CurrentCombatMagicSlotId";
        // The id must parse as an integer; saving "3" lets FightCharacterSelectView keep a team of
        // up to three.
        PlayerPrefs.SetInt(key, int.Parse(context.id));
        Singleton<ContextManager>.Instance.Pop();
    }
}
