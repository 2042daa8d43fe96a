/*
 * Runs one unit's combat AI. Each decision scans circles around the unit for enemies within reach
 * of its two attack slots, and failing that, within a wider warning radius. It then turns the
 * result into a state and a movement input. Sense gates each cycle, and Decide calls FindTarget
 * and reads the fields it leaves behind: the side flag, the warning flag and the wait flag.
 * FindTarget arms an attack on the Attacks_Mx100 component when a target is in range and off
 * cooldown. If a target is in range but nothing can fire, a randomized pause is scheduled through
 * Invoke, and Sense returns false until it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AI_Mx107 : AI
{
    private Attack attack1;
    private Attack attack2;
    private Dictionary<string, AttackData> attackDataDictionary;
    private Attacks_Mx100 attacks_Mx100;
    private GameObject skeleton;

    private Transform aimPoint;
    public DebugLog debugLog;
    /// <summary>
    /// Lower and upper bounds, in seconds, for the random delay before a pause ends; they are
    /// passed to the float overload of Random.Range, so both ends can be drawn.
    /// </summary>
    public float StupidTimeMin;
    public float StupidTimeMax;
    /// <summary>
    /// False means FindTarget has asked for a pause that Sense has not scheduled yet; Sense sets it
    /// back to true when it calls Invoke, so each request schedules at most one callback.
    /// </summary>
    bool stupidWaitInvoked;
    private CharacterState decideResult;
    private Character minDistanceCharacter_attack1;
    private Character minDistanceCharacter_attack2;
    private Character minDistanceCharacter_warning;
    private float minDistance_attack1;
    private float minDistance_attack2;
    private float minDistance_warning;
    /// <summary>
    /// Side of the chosen target or heading: -1 left, 1 right, 0 none. FindTarget and
    /// SwitchDirection write it, and Decide reads it to pick the facing and movement axis.
    /// </summary>
    private int minDistanceCharacterIsInMyLeftOrRight;
    private float distanceCache;
    private Character hitCharacter;
    private AttackTargetType targetType;
    protected List<Character> opponentTeamList;
    protected List<Character> playerTeamList;
    private int layerMask;
    private int hitCount_warning;
    private int hitCount_attack1;
    private int hitCount_attack2;
    private bool warning;
    private bool warningRangeHasTarget;
    /// <summary>
    /// Set when a target sits inside attack 1 range but no attack could be armed this scan; Decide
    /// then holds position in IDLE_FIGHT.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver;
    /// <summary>
    /// True only for the scan in which FindTarget armed an attack; every FindTarget call resets it
    /// first.
    /// </summary>
    public bool PrepareAttack;
    private List<Character> myTargetList_attack1;
    private List<Character> myTargetList_attack2;
    private List<Character> myTargetList_warning;
    /// <summary>
    /// Fixed 100-slot buffers reused by every scan, so scans do not allocate; CircleCastNonAlloc
    /// writes at most the buffer length, so overlaps beyond 100 are not seen.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;
    private RaycastHit2D[] raycastHit2DArray_attack2;
    private RaycastHit2D[] raycastHit2DArray_warning;
    /// <summary>
    /// True while the unit is pausing after finding a target whose attacks are on cooldown; only
    /// WaitStupidTimeOver clears it.
    /// </summary>
    private bool justStopRun;

    public override CharacterPart DamagePart { get => base.DamagePart; set => base.DamagePart = value; }
    public override Character CurrentTarget { get => base.CurrentTarget; set => base.CurrentTarget = value; }

    /// <summary>
    /// These hide the base members with new and report the flags left by the latest FindTarget
    /// call.
    /// </summary>
    public new bool IsWarning { get => warning; }
    public new bool WarningRangeHasTarget { get => warningRangeHasTarget; }

    public override void Reset()
    {
        base.Reset();
        
        // Marks that no pause request is pending, so the next Sense does not schedule a callback
        // right after a reset.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// Attack ids of "-1" mean the slot is empty. A passive attack never enters AttackList, so its
    /// slot is left null too; attackId_1 is backed by index 0 and attackId_2 by the last entry.
    /// </summary>
    public override void Init(Character character)
    {
        base.Init(character);

        // Target lists are created once here and cleared at the start of each scan instead of
        // being rebuilt.
        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];


        // The Dictionary indexer used below throws KeyNotFoundException for any attack id other
        // than "-1" that is absent from this config.
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");

        // Passing true makes the lookup include inactive child objects.
        debugLog = GetComponentInChildren<DebugLog>(true);

        if (!character.CharacterData.attackId_1.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
            {
                // If AttackList has a single entry, index 0 and Count - 1 coincide, so attack1 and
                // attack2 can reference the same Attack.
                attack1 = character.Attacks.AttackList[0];
            }
            else
            {
                attack1 = null;
            }
        }
        else
        {
            attack1 = null;
        }

        if (!character.CharacterData.attackId_2.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_2].attackType != AttackType.PassiveAttack)
            {
                attack2 = character.Attacks.AttackList[character.Attacks.AttackList.Count - 1];
            }
            else
            {
                attack2 = null;
            }
        }
        else
        {
            attack2 = null;
        }

        attacks_Mx100 = character.Attacks as Attacks_Mx100;




        // Unit-wide target filter used by the warning scan; the attack scans filter with each
        // attack's own targetType instead.
        targetType = character.CharacterData.targetType;

        stupidWaitInvoked = true;



    }

    /// <summary>
    /// Invoke calls this by its name as a string, so the string in Sense must match the method name
    /// exactly.
    /// </summary>
    void WaitStupidTimeOver()
    {
        justStopRun = false;
    }

    public override bool Sense()
    {
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin, StupidTimeMax));
        }

        if (justStopRun)
        {
            return false;
        }

        // Only GROUND and IDLE_FIGHT let the cycle proceed; any other state returns false.
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT)
        {
            return true;
        }

        return false;
    }

    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    public override CharacterState Decide()
    {
        FindTarget();

        // Waiting case: the unit stays idle and only turns toward the side FindTarget recorded for
        // the in-range target.
        if (hasFindOpponentButCDisNotOver)
        {
            decideResult = CharacterState.IDLE_FIGHT;

            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                character.SwitchDirection(-1);
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            {
                character.SwitchDirection(1);
            }
        }
        else
        {
            // Moving case. This includes the scan that armed an attack; that path returns before
            // the warning scan, so warning is false and the axis is a plain left or right toward
            // the target.
            decideResult = CharacterState.GROUND;

            character.Input.AxisState = ButtonState.DOWN_OR_HELD;
            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                if (warning)
                {
                    // Normalized offset to the nearest warning target, so movement can also have a
                    // vertical part; an offset of (4, 3) becomes (0.8, 0.6).
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    character.Input.Axis = Vector2.left;
                }
                character.SwitchDirection(-1);
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            { 
                if (warning)
                {
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                }
                else
                {
                    character.Input.Axis = Vector2.right;
                }
                character.SwitchDirection(1);
            }
            else
            {
                // Side 0 here means the warning circle hit colliders but none qualified; the unit
                // then heads toward the opposing base by comparing x with it, e.g. an Opponent
                // right of PlayerBase moves left.
                if (character.TeamType == TeamType.Opponent)
                {
                    if (transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.left;
                        }
                        character.SwitchDirection(-1);
                    }
                    else
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.right;
                        }
                        character.SwitchDirection(1);
                    }
                }
                else
                {
                    if (transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.left;
                        }
                        character.SwitchDirection(-1);
                    }
                    else
                    {
                        if (warning)
                        {
                            character.Input.Axis = (minDistanceCharacter_warning.transform.position - character.transform.position).ToVector2().normalized;
                        }
                        else
                        {
                            character.Input.Axis = Vector2.right;
                        }
                        character.SwitchDirection(1);
                    }
                }
            }
        }

        return decideResult;

    }


    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }
    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, EventArgs e)
    {
        base.OnGameFail(sender, e);
    }

    
    /// <summary>
    /// Every per-scan field is reset first, so a target or flag from an earlier call cannot carry
    /// into this decision.
    /// </summary>
    private void FindTarget()
    {
        minDistanceCharacter_attack1 = null;
        minDistanceCharacter_attack2 = null;
        minDistanceCharacter_warning = null;
        minDistance_attack1 = float.MaxValue;
        minDistance_attack2 = float.MaxValue;
        minDistance_warning = float.MaxValue;
        hitCharacter = null;
        hitCount_warning = 0;
        hitCount_attack1 = 0;
        hitCount_attack2 = 0;
        warning = false;
        hasFindOpponentButCDisNotOver = false;
        PrepareAttack = false;

        myTargetList_attack1.Clear();
        myTargetList_attack2.Clear();
        myTargetList_warning.Clear();

        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;

        if (attack1 != null)
        {
            // With a zero direction and zero distance, the cast works as a circle overlap of
            // radius attackDistance_1 at the unit's position. No layer mask is passed, so
            // Physics2D's default raycast layers apply.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0f);
            if (hitCount_attack1 > 0)
            {
                for (int i = 0; i < hitCount_attack1; i++)
                {
                    // Hits that yield no Character are skipped.
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();
                    if (hitCharacter == null)
                    {
                        continue;
                    }
                    // Same-team hits are dropped, which also removes the unit's own collider.
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }

                    // Flag test on the attack's targetType. A Base passes both the ground and
                    // building checks, and the continue here keeps it from being added twice. With
                    // ToGround|ToBuilding, a Base hit is added once.
                    if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                            continue;
                        }
                    }

                    // The sky and building checks are exclusive: a Sky hit is added when ToSky is
                    // set, and anything else falls to the building check.
                    if ((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    else if ((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack1.Add(hitCharacter);
                        }
                    }
                }
            }
        }

        if (attack2 != null)
        {
            // Same scan and filter for the second slot, using radius attackDistance_2 and
            // attack2's targetType.
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2, 0f);
            if (hitCount_attack2 > 0)
            {
                for (int i = 0; i < hitCount_attack2; i++)
                {
                    hitCharacter = raycastHit2DArray_attack2[i].GetCharacter();
                    if (hitCharacter == null)
                    {
                        continue;
                    }
                    if (hitCharacter.TeamType == character.TeamType)
                    {
                        continue;
                    }
                    
                    if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                            continue;
                        }
                    }

                    if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    else if ((attack2.attackData.targetType & AttackTargetType.ToBuilding) != 0)
                    {
                        if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                        {
                            myTargetList_attack2.Add(hitCharacter);
                        }
                    }
                }
            }
        }

        // The distance to a target is the smaller of the gaps from this unit's FrontPoint to the
        // target's FrontPoint and BackPoint. With own front at (0,0), target front at (3,4) and
        // back at (6,8), it is min(5, 10) = 5. The strict < in the loop keeps the earliest of
        // equally near targets.
        if (myTargetList_attack1.Count > 0)
        {
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude,(character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
        }
        for (int i = 0; i < myTargetList_attack1.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude,(character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack1)
            {
                minDistanceCharacter_attack1 = myTargetList_attack1[i];
                minDistance_attack1 = distanceCache;
            }
        }

        // Nearest target for slot 2, chosen the same way.
        if (myTargetList_attack2.Count > 0)
        {
            minDistanceCharacter_attack2 = myTargetList_attack2[0];
            minDistance_attack2 = Mathf.Min((character.FrontPoint - myTargetList_attack2[0].FrontPoint).magnitude,(character.FrontPoint - myTargetList_attack2[0].BackPoint).magnitude);
        }
        for (int i = 0; i < myTargetList_attack2.Count; i++)
        {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack2[i].FrontPoint).magnitude,(character.FrontPoint - myTargetList_attack2[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack2)
            {
                minDistanceCharacter_attack2 = myTargetList_attack2[i];
                minDistance_attack2 = distanceCache;
            }
        }


        // attack1、attack2分别为技能1、技能2

        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            //发射技能1
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            // The chain tries skill 1, skill 2, attack 1, then attack 2. The first with a target
            // and CurrentCD <= 0 is armed, and the method returns before the warning scan runs.
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }
        else if (attack2 != null && attack2.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            //发射技能2
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }
        else if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
            //发射武器1
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }
        else if (attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
            //发射武器2
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }
        else if (minDistanceCharacter_attack1 != null)//可以攻击到东西但是CD没好（优先使用技能1），使其在原地播放闲置动画
        {
            // Only an attack 1 target triggers the pause. If only attack 2 has a target while on
            // cooldown, this branch is skipped and the warning scan runs. Clearing
            // stupidWaitInvoked asks the next Sense to schedule the pause's end.
            hasFindOpponentButCDisNotOver = true;
            SwitchDirection(minDistanceCharacter_attack1);
            justStopRun = true;
            stupidWaitInvoked = false;
            return;
        }

        // Reached only when nothing was armed and attack 1 has no target. The radius is
        // warningDistance, and hits are filtered with the unit-wide targetType.
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0f);
        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();
                if (hitCharacter == null)
                {
                    continue;
                }
                // This scan also skips the unit itself explicitly, before the team check.
                if (hitCharacter == character)
                {
                    continue;
                }
                if (hitCharacter.TeamType == character.TeamType)
                {
                    continue;
                }

                if ((targetType & AttackTargetType.ToGround) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                        continue;
                    }
                }

                if ((targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else if ((targetType & AttackTargetType.ToBuilding) != 0)
                {
                    if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
                    {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                // warning is raised only when at least one hit passed the filter, not merely when
                // colliders were hit.
                warning = true;
            }

            if (myTargetList_warning.Count > 0)
            {
                minDistanceCharacter_warning = myTargetList_warning[0];
                minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude,(character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
            }
            else
            {
                // Colliders were hit but none qualified: side 0 sends Decide to its base-relative
                // fallback.
                minDistanceCharacterIsInMyLeftOrRight = 0;
                return;
            }
            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude,(character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);
                if (distanceCache < minDistance_warning)
                {
                    minDistanceCharacter_warning = myTargetList_warning[i];
                    minDistance_warning = distanceCache;
                }
            }

            // Side is taken from x alone; a target at exactly the same x counts as left.
            if (minDistanceCharacter_warning.transform.position.x > character.transform.position.x)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
                return;
            }
            else
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
                return;
            }
        }
        else
        {
            // 攻击范围和警戒范围都没有目标，正常向基地推进
            if (character.TeamType == TeamType.Player)
            {
                // Empty warning circle: Player units push right and Opponent units push left; any
                // other team type keeps the side from the previous call.
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            if (character.TeamType == TeamType.Opponent)
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }

    }
    

    /// <summary>
    /// Sets both the side flag and the character's facing from x alone; equal x resolves to -1.
    /// </summary>
    private void SwitchDirection(Character target)
    {
        if (target.transform.position.x > character.transform.position.x)
        {
            minDistanceCharacterIsInMyLeftOrRight = 1;
            character.SwitchDirection(1);
        }
        else
        {
            minDistanceCharacterIsInMyLeftOrRight = -1;
            character.SwitchDirection(-1);
        }
    }
    
    /// <summary>
    /// Called only after an attack is armed. That path never runs the warning scan, so the warning
    /// count shown is 0.
    /// </summary>
    private void RefreshDebugLog()
    {
        debugLog.warningNum = myTargetList_warning.Count;
        debugLog.attack1Num = myTargetList_attack1.Count;
        debugLog.attack2Num = myTargetList_attack2.Count;
    }
}
