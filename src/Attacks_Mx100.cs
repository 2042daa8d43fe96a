/*
 * Drives a character's attacks as a movement. Init turns the character's one or two configured
 * attack ids into Attack entries with cooldowns, and passive ones fire at once. PrepareAttackData
 * then picks a target and an attack index and raises the want-attack and force-control flags.
 * Attack launches that attack's segments as coroutines that spawn damage boxes or projectiles one
 * after another. RunCD counts cooldowns down only in idle-like states, and DoMove keeps the
 * character facing its target. FinishAttack clears the flags, restarts the used attack's cooldown
 * and may switch the character into a dodge according to its AI data.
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
/// 敌方普通攻击移动逻辑
/// </summary>
public class Attacks_Mx100 : Attacks
{
    //攻击目标及目标点
    protected Vector3 targetPosition;
    /// <summary>
    /// Set by PrepareAttackData; Attack aims the waist at it and DoMove turns towards it.
    /// </summary>
    protected Character target;
    /// <summary>
    /// Holds the target from before the latest PrepareAttackData, so GainingControl can tell
    /// whether the target changed and only then refill the dodge trigger count.
    /// </summary>
    protected Character previousTarget;
    //Attack类，用于核算CD，当CD大于零时，该攻击不可使用。
    protected List<Attack> AttackList_CDover;
    //准备攻击
    private bool wantsAttack;
    //基础数据
    private CharacterData characterData;
    //强制控制权
    private bool forceControl;
    //AI
    protected AIData aiData;
    /// <summary>
    /// Dodge checks left against the current target; FinishAttackJudge uses one per finished
    /// attack, and ResetDodgeTriggerTimes refills it from aiData.triggerTimes.
    /// </summary>
    protected int triggerTimeRemain;
    /// <summary>
    /// Prop kind of the latest DoAttack; each launch coroutine checks it after its last segment,
    /// and only the matching one calls OnAfterAttackRoll.
    /// </summary>
    protected PropType propType;
    //伤害盒子复用
    protected DamageBoxInfo damageBoxInfo;
    /// <summary>
    /// Indices 0 and 1 give the animation of that AttackList entry, so the entry must exist; any
    /// other index, such as -1, shows IDLE0.
    /// </summary>
    public override AnimationState AnimationState
    {
        get
        {
            //如果是攻击动作就播放攻击动作，否则就播放攻击准备时的动作
            if (CurrentAttack == 0)
            {
                return AttackList[CurrentAttack].attackData.animation;
            }
            else if (CurrentAttack == 1)
            {
                return AttackList[CurrentAttack].attackData.animation;
            }
            else
            {
                return AnimationState.IDLE0;
            }
        }
    }
    /// <summary>
    /// 设定攻击数据
    /// </summary>
    /// <param name="target"></param>
    /// <param name="attackIndex"></param>
    public void PrepareAttackData(Character target, int attackIndex)
    {
        // The old target is kept before it is overwritten so that GainingControl can compare the
        // two.
        previousTarget = this.target;
        this.target = target;
        // The position is taken once here, and Attack aims the launch at this snapshot even if the
        // target moves later.
        targetPosition = target.transform.position;
        CurrentAttack = attackIndex;
        // WantsAttack reports this flag, and forceControl keeps this movement in control until
        // FinishAttack or FinishAttackWithoutResetCD clears both.
        wantsAttack = true;
        forceControl = true;
    }
    /// <summary>
    /// 重载释放攻击的条件
    /// </summary>
    /// <returns></returns>
    public override bool WantsAttack()
    {
        return wantsAttack;
    }
    public override void Reset()
    {
        // Returns the movement to its pre-Init state; the lists are emptied rather than dropped,
        // so a later Init refills the same instances.
        base.Reset();
        targetPosition = Vector3.zero;
        target = null;
        previousTarget = null;
        AttackCount = 0;
        RollState = -1;
        CurrentAttack = 0;
        characterData = null;
        aiData = null;
        triggerTimeRemain = 0;
        if (AttackList != null)
            AttackList.Clear();
        if (AttackList_CDover != null)
            AttackList_CDover.Clear();
        wantsAttack = false;
        ResetAllCD();
    }
    /// <summary>
    /// 重置CD
    /// </summary>
    private void ResetAllCD()
    {
        // Puts every listed attack at its full CDMax, so none can be used until RunCD has counted
        // it down.
        for (int i = 0; i < AttackList.Count; i++)
        {
            AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
        }
    }
    /// <summary>
    /// 初始化需要的变量
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public override Movement Init(Character character)
    {
        this.character = character;
        AttackCount = 0;
        RollState = -1;
        characterData = character.CharacterData;
        damageBoxInfo = new DamageBoxInfo();
        // An AIBehaviorId of "-1" means no AI entry: a blank AIData with zero triggerTimes is
        // used, so FinishAttackJudge never starts a dodge.
        if (characterData.AIBehaviorId.Equals("-1"))
        {
            aiData = new AIData();
            aiData.triggerTimes = 0;
        }
        else
        {
            // Otherwise the AI data is looked up by the character's AIID, and the dictionary
            // indexer throws if that key is absent.
            aiData = StrategyGameData.Instance.aiConfig.aiDictionary[character.AIID];
        }
        triggerTimeRemain = aiData.triggerTimes;
        previousTarget = null;
        //建立移动类表
        if (AttackList == null)
        {
            AttackList = new List<Attack>();
        }
        if (AttackList_CDover == null)
        {
            AttackList_CDover = new List<Attack>();
        }

        string[] attackIdArray;
        // An attackId_2 of "-1" means the character has only one attack.
        if (!characterData.attackId_2.Equals("-1"))
            attackIdArray = new string[]{
                characterData.attackId_1,
                characterData.attackId_2,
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
                // A passive attack fires once right here, on the character itself at its own
                // position, and is kept out of AttackList. The list indices then shift: with
                // attackId_1 passive, attackId_2 becomes index 0.
                if (attackData.attackType == AttackType.PassiveAttack)
                {
                    DoAttack(attackData, character, character.transform.position);
                }
                else
                {
                    AttackList.Add(attack);
                    // startActive means the attack starts on full cooldown and must wait CDMax
                    // seconds; otherwise a CD of 0 makes it usable at once.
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
    /// 重载强制控制条件
    /// </summary>
    /// <returns></returns>
    public override bool ForceMaintainControl()
    {
        // True from PrepareAttackData until one of the finish methods runs.
        return forceControl;
    }
    public override void GainingControl()
    {
        base.GainingControl();
        // Only a new target refills the dodge count. For example, with triggerTimes 2 and three
        // attacks on the same target, only the first two finishes get a dodge roll.
        if (previousTarget != target)
        {
            ResetDodgeTriggerTimes();
            previousTarget = target;
        }

    }
    public override bool LosingControl()
    {
        return base.LosingControl();
    }
    /// <summary>
    /// 单位攻击移动逻辑，角色自动转向
    /// </summary>
    /// <returns></returns>
    public override bool DoMove()
    {
        // Facing is decided by x alone; an equal x falls into the second branch and turns the
        // character to face -1.
        if (target != null)
        {
            if (character.transform.position.x < target.transform.position.x)
            {
                if (character.FacingDirection == -1)
                {
                    character.SwitchDirection(1);
                } 
            }
            else
            {
                if (character.FacingDirection == 1)
                {
                    character.SwitchDirection(-1);
                }
            }
        }
        // RollState 0 means a launch coroutine is still running; a character that dies mid-launch
        // has it stopped here, so no further segments spawn.
        if (RollState == 0 && character.IsDead)
        {
            StopAllCoroutines();
        }
        return true;
    }
    public void ResetDodgeTriggerTimes()
    {
        triggerTimeRemain = aiData.triggerTimes;
    }
    /// <summary>
    /// 出招结束判定
    /// </summary>
    public bool FinishAttackJudge(bool resetCD)
    {
        if (character.IsLeaderPlayer)
        {
            character.State = CharacterState.IDLE_FIGHT;
        }
        if (resetCD)
        {
            // Restarts the cooldown of the attack just used; FinishAttackWithoutResetCD passes
            // false to leave it as it was.
            AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
        }
        if (triggerTimeRemain > 0)
        {
            // Random.Range with int bounds returns 0 to 99, so triggerChance works as a
            // percentage. With 30, the values 0 to 29 start a dodge, about 30 finishes in 100.
            if (UnityEngine.Random.Range(0, 100) < aiData.triggerChance)
            {
                character.State = CharacterState.DODGE;
                // Each finish with triggers left uses one, whether or not the dodge happens; the
                // method returns true only when the state became DODGE.
                triggerTimeRemain--;
                return true;
            }
            else
            {
                character.State = CharacterState.IDLE_FIGHT;
                triggerTimeRemain--;
            }
        }
        else
        {
            character.State = CharacterState.IDLE_FIGHT;
        }
        return false;
    }
    /// <summary>
    /// 运行CD
    /// </summary>
    public override void RunCD()
    {
        if (AttackList != null)
        {
            // Cooldowns run only in these states and stay frozen in any other, such as while an
            // attack plays.
            if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT || character.State == CharacterState.DODGE || character.State == CharacterState.STAND_UP)
            {
                for (int i = 0; i < AttackList.Count; i++)
                {
                    if (AttackList[i].CurrentCD > 0)
                    {
                        // A value can overshoot below zero; for example, 0.01 minus a 0.016 frame
                        // gives -0.006, which is clamped to 0 on the next call.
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
    public override void Attack()
    {
        base.Attack();
        // Stops the coroutines of an earlier launch so its remaining segments do not spawn
        // alongside the new attack's.
        StopAllCoroutines();
        DoAttack(AttackList[CurrentAttack].attackData, target, targetPosition);
        if (character.WaistRotator != null)
        {
            // Turns the waist toward the target's aim point; both finish methods return it to its
            // initial rotation.
            character.WaistRotator.FaceTarget(target.AimPoint);
        }
    }
    /// <summary>
    /// 出招结束
    /// </summary>
    public override void FinishAttack()
    {
        base.FinishAttack();
        // The active attack and both flags are cleared before the dodge judgement, which may still
        // change the state to DODGE.
        character.ActiveAttack = null;
        wantsAttack = false;
        forceControl = false;
        FinishAttackJudge(true);
        if (character.WaistRotator != null)
        {
            character.WaistRotator.ReturnInitRotation();
        }
        // RollState -1 marks no launch in progress, so DoMove no longer stops coroutines when the
        // character dies.
        RollState = -1;
    }
    /// <summary>
    /// 出招结束但不引起CD重置
    /// </summary>
    public override void FinishAttackWithoutResetCD()
    {
        base.FinishAttackWithoutResetCD();
        character.ActiveAttack = null;
        wantsAttack = false;
        forceControl = false;
        // Same as FinishAttack, except the used attack keeps its remaining cooldown and RollState
        // is left unchanged.
        FinishAttackJudge(false);
        if (character.WaistRotator != null)
        {
            character.WaistRotator.ReturnInitRotation();
        }
    }
    /// <summary>
    /// 出招
    /// </summary>
    /// <param name="attackData"></param>
    private void DoAttack(AttackData attackData, Character target, Vector3 targetPosition)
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
        // "|"[0] is the char '|', so segments such as "a|b|c" give three keys, each naming a
        // damage box or projectile entry launched in order.
        segmentArray = attackData.segments.Split("|"[0]);
        switch (attackData.propType)
        {
            case PropType.Projectile:
                // Each launch runs as a coroutine so its segments can wait out their delays
                // without blocking this frame.
                StartCoroutine(LauchProjectile(segmentArray, target, targetPosition, attackData.id));
                break;
            case PropType.DamageBox:
                StartCoroutine(LauchDamageBox(segmentArray, attackData.id));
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
        // RollState 0 marks the launch as running until the matching coroutine calls
        // OnAfterAttackRoll, which sets it to 1.
        OnBeforeAttackRoll();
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
    /// 启动伤害盒子
    /// </summary>
    /// <param name="segmentArray"></param>
    /// <returns></returns>
    protected override IEnumerator LauchDamageBox(string[] segmentArray, string attackDataId)
    {
        // Each segment's delay is waited before that segment, so delays add up: delays of 0.2 and
        // 0.3 spawn boxes 0.2 s and 0.5 s after the launch.
        for (int i = 0; i < segmentArray.Length; i++)
        {
            string keyName = segmentArray[i];
            DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[keyName];
            if (damageBoxData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
            }
            // StopAllCoroutines does not end the running coroutine at once; it stops at the yield
            // that follows, so nothing more spawns for a dead character.
            if (character.IsDead)
            {
                StopAllCoroutines();
                yield return null;
            }
            if (damageBoxData.parentShift > 0)
            {
                // Pushes the attacker itself by parentShift over parentShiftTime, in its facing
                // direction, before the box appears.
                character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);
            }
            // The shared info is cleared so nothing from the previous segment carries over, and is
            // then tagged with this attack's id.
            damageBoxInfo.Clear();
            damageBoxInfo.AttackId = attackDataId;
            DamageBox.CreateDamageBox(damageBoxData, character, damageBoxInfo);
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
    /// <param name="targetPosition">使用者索敌目标坐标</param>
    /// <returns></returns>
    protected override IEnumerator LauchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId, bool worldBase = false)
    {
        // Projectile segments follow the same delay, death and push rules as damage box segments.
        for (int i = 0; i < segmentArray.Length; i++)
        {
            string keyName = segmentArray[i];
            ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[keyName];
            if (projectileData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(projectileData.delayTime);
            }
            if (character.IsDead)
            {
                StopAllCoroutines();
                yield return null;
            }
            if (projectileData.parentShift > 0)
            {
                character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
            }
            // A zero AttackBasePoint is treated as unset, and the projectile then starts from the
            // character's position.
            if (character.AttackBasePoint != Vector3.zero)
            {
                Projectile_Wiard.CreateProjectile(projectileData, character,character.AttackBasePoint,Vector2.zero, target, targetPosition, attackDataId);
            } 
            else
            {
                Projectile_Wiard.CreateProjectile(projectileData, character, character.transform.position, Vector2.zero, target, targetPosition, attackDataId);
            }
            
        }
        if (propType == PropType.Projectile)
        {
            OnAfterAttackRoll();
        }
    }
}
