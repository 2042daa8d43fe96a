/*
 * Binds the fight screen's context to the UI type registered under "FightView".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 战斗界面上下文
/// </summary>
public class FightViewContext : BaseContext
{
    public FightViewContext() : base(Singleton<UIManager>.Instance.GetUIType("FightView"))
    {
    }
}
