/*
 * Moves a knocked-up character through the air. GainingControl starts the blast from the ground,
 * hides the shadow, adds a temporary anti-freeze buff and makes the collider a trigger. DoMove
 * then adds scaled gravity to the remaining vertical velocity each frame until the character drops
 * below its blast base height. There it either dies and returns to the pool, or lands with its
 * shadow restored and plays FLY3. The flight animation follows the sign and size of the vertical
 * velocity, and LosingControl removes the buff and restores the collider.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
/// <summary>
/// 击飞移动逻辑-默认着陆时倒地播放StandUpMovement
/// </summary>
public class BlastUpMovement_Common : BlastUpMovement
{
    /// <summary>
    /// Below this vertical speed in either direction the character shows FLY1. With 0.5, a velocity
    /// of 0.3 or -0.3 shows FLY1, -2 shows FLY2 and 2 shows FLY0.
    /// </summary>
    [Header("速度阈值(正数),在此阈值内角色采用空中平躺的击飞动画-FLY1")]
    public float SpeedThreshold = 0.5f;
    /// <summary>
    /// Scales the gravity step each frame: with a gravity y of -9.81, a 0.02 s frame, a scale of
    /// 0.1 and a time scale of 1, about -0.0196 is added to the vertical velocity.
    /// </summary>
    [Header("重力倍率,数越大重力越大")]
    public float GravityScale = 0.1f;
    //扰动添加的速度
    private float speed;
    //对扰动添加的权重分配
    private int direction;
    //在当前角色的最大Y轴上添加扰动-最大取1的力量
    private float deltaHeight;
    /// <summary>
    /// 开始前影子颜色(进入空中时消失)
    /// </summary>
    private Color shadowColor;

    /// <summary>
    /// Built once in Init and wrapped in a new BuffInfo on each GainingControl.
    /// </summary>
    private BuffData antiFreezeBuff;
    /// <summary>
    /// 动画状态
    /// </summary>
    private AnimationState animationState;
    public override AnimationState AnimationState
    {
        get
        {
            return animationState;
        }
    }
    /// <summary>
    /// 初始化逻辑
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public override Movement Init(Character character)
    {
        BlastVelocityRemain = 0.0f;
        //赋予抗冻效果-击飞状态下无法被冰冻
        antiFreezeBuff = new BuffData(BuffType.Buff_AntiFreeze_Temp);
        return base.Init(character);
    }
    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset()
    {
        base.Reset();
    }
    /// <summary>
    /// 击飞移动运动逻辑
    /// </summary>
    /// <returns></returns>
    public override bool DoMove()
    {
        deltaHeight = transform.position.y - character.BlastUp_baseY;
        shadowColor = character.Shadow.color;
        //空中逻辑运行
        if (character.Grounded == false)
        {
            if (transform.position.y < character.BlastUp_baseY)
            {
                // Falling below the base height with no blood left ends in death; isPooled keeps
                // this from running again for a character already returned to the pool.
                if ((character.Blood <= 0))
                {
                    if (!character.isPooled)
                    {
                        //死亡结算
                        character.OnDead();
                        //进入对象池
                        ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
                    }
                }
                else
                {
                    //角色微正常化  
                    //角色坐标高度归位-如果低于基准坐标就强制拉高 防止浮空  
                    transform.position = new Vector3(transform.position.x, character.BlastUp_baseY, 0);
                    //剩余速度清零
                    BlastVelocityRemain = 0f;
                    //落地
                    character.Grounded = true;
                    //开始显示影子
                    character.Shadow.color = new Color(shadowColor.r, shadowColor.g, shadowColor.b, 1f);
                    //修改动画状态为FLY3-倒地
                    animationState = AnimationState.FLY3;
                }
            }
            else
            {
                //如果上浮则逐帧扣除浮力 Gravity是负的-负正负的负还是正的-所以根据这里添加的叠加速度是负数
                BlastVelocityRemain += Physics2D.gravity.y * Time.deltaTime * GravityScale * Time.timeScale;
                //位移运动实体化
                character.Translate(character.CurrentVelocity.x, BlastVelocityRemain, false);
            }
        }
    
        //动画状态刷新-利用当前角色Z方向的速度-即当前角色用什么动画
        if (!character.Grounded)
        {
            if (Mathf.Abs(character.CurrentVelocity.y) < SpeedThreshold)
            {
                animationState = AnimationState.FLY1;
            }
            else if (character.CurrentVelocity.y < 0)
            {
                animationState = AnimationState.FLY2;
            }
            else
            {
                animationState = AnimationState.FLY0;
            }
        }
        return true;
    }
    /// <summary>
    /// 开始控制-如果可以被击飞就被击飞,不能被击飞就死亡(这个优先级最高)
    /// </summary>
    public override void GainingControl()
    {
        // Only a grounded character starts a new blast; a hit in the air keeps the current flight
        // and velocity.
        if (character.Grounded)
        {
            // The shadow's colour before it is hidden, for the landing.
            shadowColor = character.Shadow.color;
            //初始化击飞参数
            character.StartBlastUp();
            //强制控制
            forceControl = true;
        }
        //清空影子
        character.Shadow.color = new Color(shadowColor.r, shadowColor.g, shadowColor.b, 0f);
        //赋予Buff
        BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(antiFreezeBuff), character, character);
        //控制器高亮(碰撞层级)
        character.Collider2D.isTrigger = true;
    }
    /// <summary>
    /// 结束控制
    /// </summary>
    /// <returns></returns>
    public override bool LosingControl()
    {

        // Undoes what GainingControl added: the anti-freeze buff and the trigger collider.
        BuffSystem.GetInstance().ForceRemoveSingleBuff(BuffType.Buff_AntiFreeze_Temp, character);
        character.Collider2D.isTrigger = false;
        return false;
    }
    /// <summary>
    /// 强制控制
    /// </summary>
    /// <returns></returns>
    public override bool ForceMaintainControl()
    {
        //判定作为起点-后续的判定只能在强制控制期间触发
        return forceControl;
    }


}
