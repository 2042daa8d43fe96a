/*
 * Runs a character's attacks in two ways: a skill aimed at a world position and a normal attack
 * aimed at a character, each started directly by its PrepareAttackData overload. Both go through
 * DoAttack, which launches the segments as damage box or projectile coroutines and deducts the
 * energy cost. They then play a one-shot Spine animation chosen by attackId and wait out its
 * length in WaitSkillOver, which returns the skeletons to IDLE0 and calls FinishAttack. The
 * IsSkillAttacking and IsNormalAttacking flags stay up for that span; DoAttack reads the first to
 * pick the projectile origin, and RunCD pauses cooldowns while either is set.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using SkeletonAnimationElements;
using SkeletonAnimationElements.BackGroundInteractive;
using SkeletonAnimationElements.BackGroundInteractive.Path;
using Spine;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
/// <summary>
/// 己方出招移动逻辑
/// </summary>
public class Attacks_Player : Attacks
{
    /// <summary>
    /// 释放技能时的动作存储坐标点
    /// </summary>
	protected Vector3 targetPosition;
    /// <summary>
    /// 强制控制
    /// </summary>
    private bool forceControl = false;
    /// <summary>
    /// Selects both the attack data and the Spine animation to play in PlaySkillAnimation and
    /// PlayNormalAttackAnimation.
    /// </summary>
    private string attackId;

    /// <summary>
    /// Reference to the shared attack table, set in Init; SkillAttack and NormalAttack look
    /// attackId up in it, and the indexer throws for an id that is absent.
    /// </summary>
    private Dictionary<string, AttackData> attackDataDictionary;
    /// <summary>
    /// 角色基础信息存储
    /// </summary>
    private CharacterData characterData;
    //出招重置用的布尔开关
    public bool IsNormalAttacking = false;
    /// <summary>
    /// Set by the matching PrepareAttackData and cleared in WaitSkillOver; while either flag is
    /// true, RunCD does not count cooldowns down.
    /// </summary>
    public bool IsSkillAttacking= false;
    /// <summary>
    /// Only the normal-attack path raises this flag; FinishAttack clears it.
    /// </summary>
    private bool wantsAttack;
    /// <summary>
    /// Character aimed at by a normal attack; skills use targetPosition and pass no target.
    /// </summary>
    private Character target;
    /// <summary>
    /// Prop kind of the latest DoAttack, checked by the launch coroutines after their last segment.
    /// </summary>
    protected PropType propType;
    protected DamageBoxInfo damageBoxInfo;
    /// <summary>
    /// 技能释放
    /// </summary>
    /// <param name="bornPosition"></param>
    public void PrepareAttackData(Vector3 bornPosition,string attackId)
    {
        //记录释放坐标
        targetPosition = bornPosition;
        // A skill does not raise wantsAttack; forceControl alone keeps control until FinishAttack.
        this.attackId = attackId;
        forceControl = true;
        
        // The flag is set before SkillAttack so that DoAttack already sees it and spawns
        // projectiles at the stored position.
        IsSkillAttacking = true;
        SkillAttack();
    }
    /// <summary>
    /// 普通攻击
    /// </summary>
    /// <param name="target">目标</param>
    public void PrepareAttackData(Character target,string attackId)
    {
        // The target must be non-null: NormalAttack reads its position at once, and that position
        // stays fixed for the whole attack.
        this.target = target;
        this.attackId = attackId;
        forceControl = true;
        wantsAttack = true;
        IsNormalAttacking = true;
        NormalAttack();
    }
    public override bool WantsAttack()
    {
        return wantsAttack;
    }
    public override void Reset()
    {
        // Clears only the position, counters and attack id; the cooldown list and the attack flags
        // keep their values until the next Init or attack.
        base.Reset();
        targetPosition = Vector3.zero;
        AttackCount = 0;
        RollState = -1;
        attackId = "";
    }
    public override Movement Init(Character character)
    {
        this.character = character;
        characterData = character.CharacterData;
        damageBoxInfo = new DamageBoxInfo();
        AttackCount = 0;
        RollState = -1;
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        // A fresh list is made on each Init, so no cooldowns from an earlier Init carry over.
        AttackList = new List<Attack>(1);

        string[] attackIdArray;
        // An attackId_2 of "-1" means the character has no second attack.
        if (!characterData.attackId_2.Equals("-1"))
            attackIdArray = new string[]{
                characterData.attackId_1,
                characterData.attackId_2
            };
        else
            attackIdArray = new string[]{
                characterData.attackId_1
            };


        for (int i = 0; i < attackIdArray.Length; i++)
        {
            AttackData attackData;
            Attack attack;
            // Ids missing from the attack table are skipped without error.
            if (StrategyGameData.Instance.attackDataConfig.attackDataDictionary.ContainsKey(attackIdArray[i]))
            {
                attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackIdArray[i]];
                attack = new Attack(attackData, 0);
                // A passive attack fires at once with no target and a zero position, pays its
                // energyConsume like any attack, and stays out of AttackList.
                if (attackData.attackType == AttackType.PassiveAttack)
                {
                    DoAttack(attackData);
                }
                else
                {
                    AttackList.Add(attack);
                    // startActive starts the attack on full cooldown; otherwise it is ready at
                    // once.
                    if (attack.attackData.startActive)
                    {
                        attack.CurrentCD = attack.attackData.CDMax;
                    }
                    else
                    {
                        attack.CurrentCD = 0;
                    }
                }
            }
        }
        return this;
    }
    /// <summary>
    /// 重置CD
    /// </summary>
    private void ResetAllCD()
    {
        // Puts every listed attack at its full CDMax cooldown.
        for (int i = 0; i < AttackList.Count; i++)
        {
            AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
        }
    }
    /// <summary>
    /// 重载强制控制条件
    /// </summary>
    /// <returns></returns>
    public override bool ForceMaintainControl()
    {
        return forceControl;
    }
    public override void GainingControl()
    {
        base.GainingControl();
    }
    public override bool LosingControl()
    {
        return base.LosingControl();
    }
    /// <summary>
    /// 全局逻辑
    /// </summary>
    /// <returns></returns>
    public override bool DoMove()
    {
        // This movement neither moves nor turns the character.
        return true;
    }

    private void PlaySkillAnimation()
    {
        // Every skeleton part gets the same animation. Loop is cleared before the name is set
        // because setting the name starts the animation with the current loop setting.
        for (int i = 0; i < character.SkeletonAnimation.Length; i++)
        {
            character.SkeletonAnimation[i].loop = false;
            // Ids 10000 to 10014 map to SKILL100 to SKILL114, so 10007 plays SKILL107; any other
            // id leaves the current animation playing.
            switch (attackId)
            {
                //英雄的技能系列
                case "10000":
                    character.SkeletonAnimation[i].AnimationName = "SKILL100";
                    break;
                case "10001":
                    character.SkeletonAnimation[i].AnimationName = "SKILL101";
                    break;
                case "10002":
                    character.SkeletonAnimation[i].AnimationName = "SKILL102";
                    break;
                case "10003":
                    character.SkeletonAnimation[i].AnimationName = "SKILL103";
                    break;
                case "10004":
                    character.SkeletonAnimation[i].AnimationName = "SKILL104";
                    break;
                case "10005":
                    character.SkeletonAnimation[i].AnimationName = "SKILL105";
                    break;
                case "10006":
                    character.SkeletonAnimation[i].AnimationName = "SKILL106";
                    break;
                case "10007":
                    character.SkeletonAnimation[i].AnimationName = "SKILL107";
                    break;
                case "10008":
                     character.SkeletonAnimation[i].AnimationName = "SKILL108";
                    break;
                case "10009":
            	    character.SkeletonAnimation[i].AnimationName = "SKILL109";
                    break;
                case "10010":
                    character.SkeletonAnimation[i].AnimationName = "SKILL110";
                    break;
                case "10011":
                    character.SkeletonAnimation[i].AnimationName = "SKILL111";
                    break;
                case "10012":
            	    character.SkeletonAnimation[i].AnimationName = "SKILL112";
                    break;
                case "10013":
                    character.SkeletonAnimation[i].AnimationName = "SKILL113";
                    break;
                case "10014":
                    character.SkeletonAnimation[i].AnimationName = "SKILL114";
                    break;
            }
        }

        //获取第一个动作
        XJEventManager.Instance.PostNotificationDelay(XJEventType.SKILL_RELEASE_END, this, EventArgs.Empty,this,character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration);
        StartCoroutine(WaitSkillOver(character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));
    }

    //出招结束
    private IEnumerator WaitSkillOver(float time)
    {
        yield return Yielders.GetWaitForSeconds(time);
        // After the animation's length, the skeletons return to IDLE0 and both attack flags are
        // cleared before FinishAttack, which lets RunCD count down again.
        for (int i = 0; i < character.SkeletonAnimation.Length; i++)
        {
            character.SkeletonAnimation[i].AnimationName = "IDLE0";
        }
        //重置出招用
        if (IsSkillAttacking)
        {
            IsSkillAttacking = false;
        }
        if (IsNormalAttacking)
        {
            IsNormalAttacking = false;
        }
        FinishAttack();
    }

    /// <summary>
    /// 技能攻击
    /// </summary>
    private void SkillAttack()
    {
        base.Attack();

        // Stops any pending WaitSkillOver and launch coroutines of an earlier attack, so that
        // attack never reaches its FinishAttack and only the skill's timing counts.
        StopAllCoroutines();

        // A skill takes over from an unfinished normal attack.
        IsNormalAttacking = false;
        // Skills have no target character; their damage boxes and projectiles use the stored
        // position.
        DoAttack(attackDataDictionary[attackId], null, targetPosition);

        PlaySkillAnimation();
    }
    /// <summary>
    /// 普通攻击
    /// </summary>
    private void NormalAttack()
    {
        base.Attack();

        // The target's current position is passed as the launch point, and damage boxes are placed
        // there.
        DoAttack(attackDataDictionary[attackId],target,target.transform.position);

        PlayNormalAttackAnimation();
    }

    private void PlayNormalAttackAnimation()
    {
        for (int i = 0; i < character.SkeletonAnimation.Length; i++)
        {
            character.SkeletonAnimation[i].loop = false;
            switch (attackId)
            {
                // Only attack id 9971 has an animation here (ATTACK0); for other ids, the current
                // animation and its length are used.
                case "9971":
                    character.SkeletonAnimation[i].AnimationName = "ATTACK0";
                    break;
            }
        }

        //获取第一个动作
        StartCoroutine(WaitSkillOver(character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));
    }

    /// <summary>
    /// 出招结束
    /// </summary>
    public override void FinishAttack()
    {
        base.FinishAttack();
        character.ActiveAttack = null;
        forceControl = false;
        character.State = CharacterState.IDLE_FIGHT;
        // The cooldown is reset on the attack of attackId; a skill is not in AttackList and has none.
        Attack finishedAttack = AttackList.Find(attack => attack.attackData.id == attackId);
        if (finishedAttack != null)
            finishedAttack.CurrentCD = finishedAttack.attackData.CDMax;
        wantsAttack = false;
        // RollState -1 marks no attack in progress.
        RollState = -1;

    }
    /// <summary>
    /// 出招
    /// </summary>
    /// <param name="attackData"></param>
    private void DoAttack(AttackData attackData, Character target = null, Vector3 targetPosition = default(Vector3))
    {
        base.DoAttack(attackData);
        AttackCount++;
        string[] segmentArray;
        switch (attackData.attackType)
        {
            case AttackType.NormalAttack:
                break;
            case AttackType.Skill:
                break;
            case AttackType.PassiveAttack:
                break;
        }
        // "|"[0] is the char '|', so "a|b" gives two segment keys launched in order.
        segmentArray = attackData.segments.Split("|"[0]);
        switch (attackData.propType)
        {
            case PropType.Projectile:
                // During a skill, projectiles start from the stored world position instead of the
                // character's attack base point.
                if (IsSkillAttacking)
                {
                    StartCoroutine(LauchProjectile(segmentArray, target, targetPosition, attackData.id, true));
                }
                else
                {
                    StartCoroutine(LauchProjectile(segmentArray, target, targetPosition, attackData.id));
                }
                break;
            case PropType.DamageBox:
                // Damage boxes are placed at targetPosition. That is the target's position for a
                // normal attack, the chosen point for a skill, and the zero vector for a passive
                // attack fired from Init.
                StartCoroutine(LauchDamageBox(segmentArray, targetPosition, attackData.id));
                break;
        }
        // Any prop type other than Projectile is recorded as DamageBox.
        if (attackData.propType == PropType.Projectile)
        {
            propType = PropType.Projectile;
        }
        else
        {
            propType = PropType.DamageBox;
        }
        OnBeforeAttackRoll();
        //消耗能量
        FightSceneManager.Instance.CurrentEnergy -= (attackData.energyConsume);

    }
    protected override void OnBeforeAttackRoll()
    {
        base.OnBeforeAttackRoll();
        RollState = 0;
    }
    protected override void OnAfterAttackRoll()
    {
        base.OnAfterAttackRoll();
        RollState = 1;
    }
    /// <summary>
    /// 运行CD
    /// </summary>
    public override void RunCD()
    {
        if (AttackList != null)
        {
            if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT || character.State == CharacterState.DODGE || character.State == CharacterState.STAND_UP)
            {
                // Cooldowns pause for the whole animation of a skill or normal attack, as well as
                // in any state not listed above.
                if (!IsSkillAttacking&&!IsNormalAttacking)
                for (int i = 0; i < AttackList.Count; i++)
                {
                    if (AttackList[i].CurrentCD > 0)
                    {
                        // A value can overshoot below zero for one call before it is clamped to 0.
                        AttackList[i].CurrentCD -= Time.deltaTime;
                    }
                    else
                    {
                        AttackList[i].CurrentCD = 0;
                    }
                }
            }

        }

    }
    /// <summary>
    /// 启动伤害盒子
    /// </summary>
    /// <param name="segmentArray"></param>
    /// <param name="targetPosition"></param>
    /// <returns></returns>
    protected override IEnumerator LauchDamageBox(string[] segmentArray, Vector3 targetPosition, string attackDataId)
    {
        for (int i = 0; i < segmentArray.Length; i++)
        {
            // A dead or beaten-up character launches no further segments.
            if (character.State == CharacterState.DEAD || character.State == CharacterState.BEAT_UP)
                yield break;
            string keyName = segmentArray[i];
            DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[keyName];
            // Delays add up across segments; the state check at the loop start runs before each
            // delay, not after it.
            if (damageBoxData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
            }
            if (damageBoxData.parentShift > 0)
            {
                character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);
            }
            damageBoxInfo.Clear();
            damageBoxInfo.AttackId = attackDataId;
            // The box is created at targetPosition rather than around the character.
            DamageBox.CreateDamageBox(damageBoxData, targetPosition, damageBoxInfo);
        }
        // Only the coroutine that matches propType ends the roll.
        if (propType == PropType.DamageBox)
        {
            OnAfterAttackRoll();
        }
    }
    /// <summary>
    /// 启动子弹发射
    /// </summary>
    /// <param name="segmentArray">片段数据</param>
    /// <param name="target">使用者索敌目标</param>
    /// <param name="targetPosition"></param>
    /// <returns></returns>
    protected override IEnumerator LauchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId, bool worldBase = false)
    {
        for (int i = 0; i < segmentArray.Length; i++)
        {
            // A dead or beaten-up character spawns no further projectiles.
            if (character.State == CharacterState.DEAD || character.State == CharacterState.BEAT_UP)
                yield break;
            string keyName = segmentArray[i];
            ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[keyName];
            if (projectileData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(projectileData.delayTime);
            }
            if (projectileData.parentShift > 0)
            {
                character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
            }
            // With worldBase, the projectile both starts from and aims at targetPosition;
            // otherwise it starts from the character's AttackBasePoint.
            if (worldBase)
            {
                Projectile_Wiard.CreateProjectile(projectileData, character, targetPosition,Vector2.zero, target, targetPosition,attackDataId);
            }
            else
            {
                Projectile_Wiard.CreateProjectile(projectileData, character, character.AttackBasePoint,Vector2.zero, target, targetPosition, attackDataId);
            }
            
        }
        if (propType == PropType.DamageBox)
        {
            OnAfterAttackRoll();
        }
    }
}
