/*
 * Runs a character's stand-up. On gaining control it waits out the current animation and then sets
 * the GROUND state. After 0.45 s it slides the character 2.5 units toward +x for the player team
 * and toward -x for others, unless the character has lost control by then. Losing control stops
 * the slide and returns false.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class StandUpMovement_Common : StandUpMovement
{
    const float moveFrontDistance = 2.5f;//起身后向前移动的距离

    float finalPosition;//前移距离
    float lerpPosition;//移动中的刷新位置
    bool moveFront; //开始起身后的前移


    public override AnimationState AnimationState
    {
        get
        {
            return base.AnimationState;
        }
    }

    public override Movement Init(Character character)
    {
        return base.Init(character);
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override bool DoMove()
    {
        if (moveFront)//当开始移动则 一步步前移2.5米
        {
            // Covers 20% of the remaining gap each frame, e.g. 0 toward 2.5 gives 0.5, 0.9, 1.22,
            // so the slide slows as it nears the target and its pace depends on frame rate.
            lerpPosition = Mathf.Lerp(lerpPosition, finalPosition, 0.2f);
            transform.position = new Vector3(lerpPosition, transform.position.y, transform.position.z);
        }
        return true;
    }

    public override bool LosingControl()
    {
        moveFront = false;//在移动没有时间内进行打击则停止移动
        return false;
    }

    public override void GainingControl()
    {
        // The duration is read from track 0 of the first skeleton animation at the moment control
        // is gained.
        StartCoroutine(CountAnimationStop(character.AnimationBridge.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));//当前动画播放完后设置角色状态

        if (character.TeamType == TeamType.Player)
        {
            finalPosition = transform.position.x + moveFrontDistance;
        }
        else
        {
            finalPosition = transform.position.x - moveFrontDistance;
        }
        // The slide starts from the current x, so a character that has been displaced keeps its
        // offset.
        lerpPosition = transform.position.x;
        StartCoroutine(MoveFront());//开始前移
    }

    IEnumerator MoveFront()
    {
        yield return Yielders.GetWaitForSeconds(0.45f);
        // A hit before then has taken control away, and the slide stays off.
        moveFront = character.CurrentMovement == this;
    }

    IEnumerator CountAnimationStop(float time)
    {
        yield return Yielders.GetWaitForSeconds(time);
        character.State = CharacterState.GROUND;
    }
}
