/*
 * Ground movement for a character with an AI_Mx107 on the same object: while that AI's IsWarning
 * is set it plays MOBILE1 and moves at speed_warning, otherwise MOBILE0 at speed_forward.
 */
using ZendaRa.StrategyGameKit;
using UnityEngine;

public class GroundMovement_Mx107 : GroundMovement
{
    AI_Mx107 ai_Mx107;

    public override AnimationState AnimationState
    {
        get
        {
            if (ai_Mx107.IsWarning)
                return AnimationState.MOBILE1;
            else
                return AnimationState.MOBILE0;
        }
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        // AnimationState and DoMove both read ai_Mx107, so the component must exist when Init
        // runs.
        ai_Mx107 = GetComponent<AI_Mx107>();
        return base.Init(character);
    }

    public override void GainingControl()
    {
        base.GainingControl();
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        // Moves only while the axis is down or held, scaling speed by each axis component: speed
        // 5, Axis (0.6, -0.8) and deltaTime 0.02 give a step of (0.06, -0.08). base.DoMove runs
        // either way.
        if (input.AxisState == ButtonState.DOWN_OR_HELD)
        {
            if (ai_Mx107.IsWarning)
                character.Translate(character.CharacterData.speed_warning * input.Axis.x * Time.deltaTime,
                    character.CharacterData.speed_warning * input.Axis.y * Time.deltaTime);
            else
                character.Translate(character.CharacterData.speed_forward * input.Axis.x * Time.deltaTime,
                    character.CharacterData.speed_forward * input.Axis.y * Time.deltaTime);
        }
        return base.DoMove();
    }
}
