/*
 * Sets up a building unit's AI by applying super-armor, anti-dizzy and anti-freeze buffs to the
 * character itself in Init. Every other member passes straight through to AI.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class BaseBuildingAI : AI {

    public override CharacterPart DamagePart {
        get => base.DamagePart;
        set => base.DamagePart = value;
    }

    public override Character CurrentTarget {
        get => base.CurrentTarget;
        set => base.CurrentTarget = value;
    }

    public override void Init(Character character) {
        base.Init(character);
        // Each buff names the character as both causer and goal, and a fresh BuffInfo is built for
        // each call rather than reused.
        BuffInfo buffInfo = new BuffInfo(new BuffData(BuffType.Buff_SuperArmor));
        BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
        
        buffInfo = new BuffInfo(new BuffData(BuffType.Buff_AntiDizzy));
        BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
        
        buffInfo = new BuffInfo(new BuffData(BuffType.Buff_AntiFreeze));
        BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
    }

    public override bool Sense() {
        return base.Sense();
    }

    public override bool UpdateTimer() {
        return base.UpdateTimer();
    }

    public override CharacterState Decide() {
        return base.Decide();
    }

    public override void Damaged(DamageInfo info) {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info) {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, System.EventArgs e) {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, System.EventArgs e) {
        base.OnGameFail(sender, e);
    }
}
