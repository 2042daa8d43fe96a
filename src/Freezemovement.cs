/*
 * Keeps a character in BUFF_FROZEN without moving it for as long as it carries Buff_Freeze.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
/// <summary>
/// 冰冻
/// </summary>
public class Freezemovement : Movement {

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        characterState = CharacterState.BUFF_FROZEN;
        return base.Init(character);
    }
    public override void GainingControl()
    {
    }
    public override bool LosingControl()
    {
        return false;
    }

    public override bool DoMove()
    {
        return true;
    }
    public override bool ForceMaintainControl()
    {
        // Control is forced exactly while the character carries Buff_Freeze.
        return character.ContainsBuff(BuffType.Buff_Freeze);
    }
}
