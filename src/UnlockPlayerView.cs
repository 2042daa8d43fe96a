using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Unlocks the carousel character UnlockPlayerContext.ID with gold, diamonds or ad credits (the
/// ad progress button earns credits toward it). Paid, Unlock is saved, the dialog closes and the
/// carousel rebuilds the model unlocked.
/// </summary>
public class UnlockPlayerView : BaseView
{
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        CharacterData data = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[UnlockPlayerContext.ID];
        CharacterSelectItem csi = ((UnlockPlayerContext)context).csi;
        transform.Find("Name").GetComponent<Text>().text = data.name;
        Action paid = () =>
        {
            data.Unlock = true;
            Singleton<ContextManager>.Instance.Pop();
            csi.GetComponentInParent<PlayerScrollHelper>().TeamCosplay(csi);
        };
        transform.Find("ButtonCoin").GetComponent<ButtonCoin>().Init(data, paid);
        transform.Find("ButtonDiamond").GetComponent<ButtonDiamond>().Init(data, paid);
        transform.Find("ButtonAds").GetComponent<ButtonAds>().Init(data, paid);
        transform.Find("ButtonAdsProgress").GetComponent<ButtonAdsProgress>().Init(data, null);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Singleton<UIManager>.Instance.DestroySingleUI(context.ViewType);
    }
}
