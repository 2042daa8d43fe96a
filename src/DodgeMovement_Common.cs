/*
 * Moves a character in a random dodge while it has control. Init reads the distance bounds and the
 * direction from the character's AI config. GainingControl picks an angle and a distance and
 * schedules the switch back to IDLE_FIGHT. DoMove slides the character at speed_back each frame.
 * Characters whose AIBehaviorId is "-1" do not move.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using System.Collections;
using System.Collections.Generic;

public class DodgeMovement_Common : DodgeMovement
{
    bool forwardDodge;//前向后向 不同的动画

    float dodgeDistance;//闪避多少米
    float dodgeDistance_min;
    float dodgeDistance_max;
    Dictionary<string, AIData> aiDictionary;	

    float theta;//到攻击线的偏移角度
    bool cantDodge;//不能闪避，被加载为null
    float speed;

    public override AnimationState AnimationState
    {
        get
        {
            if (forwardDodge)
                return AnimationState.MOBILE1;
            else
                return AnimationState.BACK;
        }
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        cantDodge = false;

        if (!character.CharacterData.AIBehaviorId.Equals("-1"))
        {
            aiDictionary = StrategyGameData.Instance.aiConfig.aiDictionary;
            dodgeDistance_min = aiDictionary[character.CharacterData.AIBehaviorId].dodgeDistance_min;
            dodgeDistance_max = aiDictionary[character.CharacterData.AIBehaviorId].dodgeDistance_max;
            forwardDodge = aiDictionary[character.CharacterData.AIBehaviorId].forward;
        }
        else
        {
            cantDodge = true;
        }
        return base.Init(character);
    }

    public override void GainingControl()
    {
        if (cantDodge) return;
        // theta stays within ±90°, so its cosine is never negative and the branches in DoMove
        // alone set the horizontal sign.
        theta = Random.Range(-90f, 90f);
        dodgeDistance = Random.Range(dodgeDistance_min, dodgeDistance_max);
        StartCoroutine(WaitForDodgeOver());
    }

    public override bool LosingControl()
    {
        return false;
    }

    public override bool ForceMaintainControl()
    {
        return false;
    }

    public override bool DoMove()
    {
        if (cantDodge) return true;

        speed = character.CharacterData.speed_back * Time.deltaTime;
        // Backward dodges move opposite to the sign of FacingDirection, and forward dodges move
        // with it. E.g. speed_back 4, deltaTime 0.02 and theta 30 give a step of about (±0.069,
        // 0.04). Facings other than ±1 leave the character still.
        if (character.FacingDirection == -1)
        {
            if (!forwardDodge)
                character.Translate(speed * Mathf.Cos(theta * Mathf.PI / 180), speed * Mathf.Sin(theta * Mathf.PI / 180));
            else
                character.Translate(-speed * Mathf.Cos(theta * Mathf.PI / 180), speed * Mathf.Sin(theta * Mathf.PI / 180));
        }
        else if (character.FacingDirection == 1)
        {
            if (!forwardDodge)
                character.Translate(-speed * Mathf.Cos(theta * Mathf.PI / 180), speed * Mathf.Sin(theta * Mathf.PI / 180));
            else
                character.Translate(speed * Mathf.Cos(theta * Mathf.PI / 180), speed * Mathf.Sin(theta * Mathf.PI / 180));
        }

        return true;
    }

    IEnumerator WaitForDodgeOver()
    {
        // The dodge time is distance over speed, e.g. 3 at speed_back 4 ends after 0.75 s, which
        // matches the distance that DoMove covers at that speed.
        yield return Yielders.GetWaitForSeconds(dodgeDistance / character.CharacterData.speed_back);
        character.State = CharacterState.IDLE_FIGHT;
    }
}
