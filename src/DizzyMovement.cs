/*
 * Holds a dizzy character for as long as it carries Buff_Dizzy, showing STOP on the ground and
 * IDLE0 in the air, while DoMove moves nothing.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
/// <summary>
/// 眩晕
/// </summary>
public class DizzyMovement : Movement {

    public override void Reset()
    {
        base.Reset();
    }
    public override Movement Init(Character character)
    {
        // The state is set before base.Init runs.
        characterState = CharacterState.BUFF_DIZZY;
        return base.Init(character);
    }
    public override void GainingControl()
    {
    }
    public override bool LosingControl()
    {
        return false;
    }
    public override AnimationState AnimationState
    {
        get
        {
            if (character.Grounded)
            {
                return AnimationState.STOP;
            }
            else
            {
                return AnimationState.IDLE0;
            }
        }
    }
    public override bool ForceMaintainControl()
    {
        // Control is forced exactly while the character carries Buff_Dizzy.
        return character.ContainsBuff(BuffType.Buff_Dizzy);
    }
    public override bool DoMove()
    {
        return true;
    }


}
