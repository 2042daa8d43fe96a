/*
 * Stuns the target: Init sets its state to BUFF_DIZZY, caches the dizzy particle, draws it just
 * above the character, and stops the attack and animation coroutines. Each late update shows the
 * particle only while the target is grounded and alive.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Dizzy : Buff
{
    private GameObject dizzyParticle;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.State = CharacterState.BUFF_DIZZY;
        dizzyParticle = character_goal.DizzyParticle.gameObject;
        //遮挡
        character_goal.DizzyParticle.sortingOrder = character_goal.SortingOrder + 1;
        if (character_goal.Attacks != null)
            character_goal.Attacks.StopAllCoroutines();
        character_goal.AnimationBridge.StopAllCoroutines();
    }

    protected override void OnRemove()
    {
        dizzyParticle.SetActive(false);

        // Attacks restart only if no Freeze buff still holds the target; one frame is added to the
        // CD before the attack ends without a CD reset.
        if (!character_goal.ContainsBuff(BuffType.Buff_Freeze) && character_goal.Attacks != null)
        {
            character_goal.Attacks.AddCD(Time.deltaTime);
            character_goal.Attacks.FinishAttackWithoutResetCD();
        }
    }


    protected override void DoLateUpdate()
    {
        if (character_goal.Grounded && character_goal.State != CharacterState.DEAD)
        {
            dizzyParticle.SetActive(true);
            return;
        }
        dizzyParticle.SetActive(false);
    }
}
