/*
 * Keeps a hit character in its damaged state for the hold time of the damage box that hit it, then
 * sets it to IDLE_FIGHT, passing each frame on to the base DoMove.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 受创移动逻辑
/// </summary>
public class DamageMovement_Common : DamageMovement
{
    /// <summary>
    /// 受创状态保持时长存储
    /// </summary>
    private float holdTime;
    public override AnimationState AnimationState
    {
        get
        {
            return base.AnimationState;
        }
    }
    public override void Reset()
    {
        base.Reset();
    }


    public override Movement Init(Character character)
    {
        return base.Init(character);
    }
    /// <summary>
    /// 开始受创
    /// </summary>
    public override void GainingControl()
    {
        
        base.GainingControl();
        // Without damage info, the hold time keeps its previous value, which may already be below
        // zero.
        if (DamageInfo != null)
        {
            holdTime = DamageInfo.DamageBox.DamageBoxData.targetHoldDuration;
        }

    }
    public override bool LosingControl()
    {
        return base.LosingControl();
    }
    /// <summary>
    /// 受创期间的位移逻辑
    /// </summary>
    /// <returns></returns>
    public override bool DoMove()
    {
        holdTime -= Time.deltaTime;
        // Once the hold runs out, the state is set to IDLE_FIGHT on every frame this still runs. A
        // 0.3 s hold at 60 frames per second lasts about 18 frames.
        if (holdTime < 0)
            character.State = CharacterState.IDLE_FIGHT;
        return base.DoMove();
    }
}
