/*
 * A buff type with no behavior of its own: Init only runs the base setup and OnRemove does
 * nothing.
 */
using UnityEngine;
using DG.Tweening;
using ZendaRa.StrategyGameKit;

public class Buff_AntiDizzy : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
    }

    protected override void OnRemove()
    {
        
    }
}
