/*
 * Chooses a unit's combat action each think cycle. Sense lets thinking run only while the unit is
 * grounded or idle in a fight and no pause is active. Decide calls FindTarget, which scans a
 * circle of each attack's range for opposing characters that attack can hit, picks the nearest one
 * per attack and readies the first ready attack in priority order. With targets in range but no
 * attack ready, the unit holds still and a random pause is requested, which Sense schedules and
 * WaitStupidTimeOver ends. Otherwise a wider warning scan steers the unit toward the nearest
 * opponent, or player units advance right and opponents left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AI_Mx111 : AI {
    private Attack attack1;

    private Attack attack2;

    private Dictionary<string, AttackData> attackDataDictionary;

    private Attacks_Mx100 attacks_Mx100;

    private GameObject skeleton;

    private Transform aimPoint;

    public DebugLog debugLog;

    /// <summary>
    /// Lower and upper bounds, in seconds, of the random pause that follows a cycle where targets
    /// were in range but no attack was ready; Random.Range on floats can return either bound.
    /// </summary>
    public float StupidTimeMin;

    public float StupidTimeMax;

    /// <summary>
    /// False only while FindTarget has requested a pause that Sense has not yet scheduled; Init and
    /// Reset set it true, so no pause starts on its own.
    /// </summary>
    private bool stupidWaitInvoked = false;

    private CharacterState decideResult;

    private Character minDistanceCharacter_attack1;

    private Character minDistanceCharacter_attack2;

    private Character minDistanceCharacter_warning;

    /// <summary>
    /// Nearest-target distances per scan. Each FindTarget resets them to float.MaxValue, and they
    /// keep that value when the scan finds no target, so the range comparisons later in FindTarget
    /// fail.
    /// </summary>
    private float minDistance_attack1 = 0;

    private float minDistance_attack2 = 0;

    private float minDistance_warning = 0;

    /// <summary>
    /// Side of the last chosen target: 1 when its x is greater than this unit's, otherwise -1. The
    /// warning scan sets it to 0 when its hits include no valid target.
    /// </summary>
    private int minDistanceCharacterIsInMyLeftOrRight = 0;
    private float distanceCache;
    private Character hitCharacter;

    private AttackTargetType targetType;

    protected List<Character> opponentTeamList;

    protected List<Character> playerTeamList;

    private int layerMask;
    private int hitCount_warning = 0;
    private int hitCount_attack1 = 0;
    private int hitCount_attack2 = 0;

    /// <summary>
    /// True only when the latest warning scan kept at least one target, which guarantees
    /// minDistanceCharacter_warning is set when Decide reads it.
    /// </summary>
    private bool warning = false;
    public bool IsWarning => warning;
    private bool warningRangeHasTarget = false;
    public bool WarningRangeHasTarget => warningRangeHasTarget;

    /// <summary>
    /// Set when an opponent is within attack range but no attack is ready; Decide then keeps the
    /// unit in IDLE_FIGHT instead of moving it.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver = false;
    /// <summary>
    /// Set when FindTarget handed a target to attacks_Mx100.PrepareAttackData this cycle; cleared
    /// at the start of every FindTarget.
    /// </summary>
    public bool PrepareAttack = false;

    private List<Character> myTargetList_attack1;
    private List<Character> myTargetList_attack2;
    private List<Character> myTargetList_warning;

    /// <summary>
    /// Fixed buffers of 100 hits each, reused by CircleCastNonAlloc so that scans don't allocate;
    /// hits beyond 100 are dropped.
    /// </summary>
    private RaycastHit2D[] raycastHit2DArray_attack1;

    private RaycastHit2D[] raycastHit2DArray_attack2;

    private RaycastHit2D[] raycastHit2DArray_warning;

    public override CharacterPart DamagePart {
        get => base.DamagePart;
        set => base.DamagePart = value;
    }

    public override Character CurrentTarget {
        get => base.CurrentTarget;
        set => base.CurrentTarget = value;
    }

    public override void Reset() {
        base.Reset();
        // Marks the pause as already scheduled, so Sense starts no timer until FindTarget requests
        // one again.
        stupidWaitInvoked = true;
    }

    public override void Init(Character character) {
        base.Init(character);
        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_warning = new List<Character>();
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        debugLog = GetComponentInChildren<DebugLog>(true);
        
        // An attack id of "-1" marks an empty slot. A passive attack in a slot also leaves the
        // field null, as it never enters AttackList, so FindTarget checks for null before using
        // either attack; slot 2's attack is the last one in the list.
        if (!character.CharacterData.attackId_1.Equals("-1")) {
            if(attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
                attack1 = character.Attacks.AttackList[0];
            else
                attack1 = null;
        } else {
            attack1 = null;
        }

        if (!character.CharacterData.attackId_2.Equals("-1")) {
            if (attackDataDictionary[character.CharacterData.attackId_2].attackType != AttackType.PassiveAttack)
                attack2 = character.Attacks.AttackList[character.Attacks.AttackList.Count - 1];
            else
                attack2 = null;
        } else {
            attack2 = null;
        }
        
        // The cast requires the character's Attacks to be an Attacks_Mx100; any other type throws
        // InvalidCastException here.
        attacks_Mx100 = (Attacks_Mx100)character.Attacks; 
        targetType = character.CharacterData.targetType;
        // Starts with no pause pending; only FindTarget's wait branches clear this flag.
        stupidWaitInvoked = true;
    }
    
    private bool justStopRun = false;
    
    /// <summary>
    /// Invoked by name from Sense after the random delay; ending the pause lets Sense return true
    /// again.
    /// </summary>
    private void WaitStupidTimeOver() {
        justStopRun = false;
    }
    
    public override bool Sense() {
        // A pending request is scheduled once and the flag is set back, so repeated Sense calls
        // during the pause don't stack timers. Example: a min of 0.5 and a max of 1.5 give a pause
        // of 0.5 to 1.5 seconds.
        if (!stupidWaitInvoked) {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin,StupidTimeMax));
        }

        // While paused the unit does not think at all, even when it is grounded.
        if (justStopRun) {
            return false;
        }
        
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT) {
            return true;
        }
        return false;
    }

    public override bool UpdateTimer() {
        return base.UpdateTimer();
    }

    public override CharacterState Decide() {
        FindTarget();
        // FindTarget must run first, because it sets hasFindOpponentButCDisNotOver, warning and
        // minDistanceCharacter_warning, which are read below.
        if (hasFindOpponentButCDisNotOver) {
            decideResult = CharacterState.IDLE_FIGHT;
        } else {
            decideResult = CharacterState.GROUND;
            // Every other outcome keeps the unit in GROUND with the movement axis held, including
            // a cycle in which an attack was just prepared.
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;
            if (character.TeamType == TeamType.Player) {
                // A true warning implies a non-null nearest warned target, so the axis points
                // straight at it with unit length; a target 3 to the right and 4 up gives (0.6,
                // 0.8).
                if (warning) {
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
                } else {
                    // With nothing in warning range, player units advance right and opponents
                    // advance left.
                    character.Input.Axis = Vector2.right;
                }
            } else {
                if (warning) {
                    character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
                } else {
                    character.Input.Axis = Vector2.left;
                }
            }
        }

        return decideResult;
    }

    public override void Damaged(DamageInfo info) {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info) {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, EventArgs e) {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, EventArgs e) {
        base.OnGameFail(sender, e);
    }

    /// <summary>
    /// Rebuilds this cycle's target picture from scratch and acts on it. Every early return skips
    /// the remaining steps, so choosing an attack here also means no cooldown wait and no warning
    /// scan.
    /// </summary>
    private void FindTarget() {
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

        if (attack1 != null) {
            // A cast with zero direction and zero distance reports every collider overlapping a
            // circle of radius attackDistance_1 around the unit, using the default raycast layers.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0);
            
            if (hitCount_attack1 > 0) {
                for (int i = 0; i < hitCount_attack1; i++) {
                    hitCharacter = (raycastHit2DArray_attack1[i]).GetCharacter();
                    if (hitCharacter != null) {
                        // Only opposing characters count, and only when the attack's targetType
                        // flags include their selfType; Ground, Sky and Building are the only
                        // types accepted.
                        if(hitCharacter.TeamType != character.TeamType) {
                            if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground) {
                                myTargetList_attack1.Add(hitCharacter);
                            } else if((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky) {
                                myTargetList_attack1.Add(hitCharacter);
                            } else if((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building) {
                                myTargetList_attack1.Add(hitCharacter);
                            }
                        }
                    }
                }
            }
        }
        
        if (attack2 != null) {
            // Same filtering as slot 1, using slot 2's range and target flags.
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2, 0);
            
            if (hitCount_attack2 > 0) {
                for (int i = 0; i < hitCount_attack2; i++) {
                    hitCharacter = (raycastHit2DArray_attack2[i]).GetCharacter();
                    if (hitCharacter != null) {
                        if (hitCharacter.TeamType != character.TeamType) {
                            if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground) {
                                myTargetList_attack2.Add(hitCharacter);
                            } else if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky) {
                                myTargetList_attack2.Add(hitCharacter);
                            } else if ((attack2.attackData.targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building) {
                                myTargetList_attack2.Add(hitCharacter);
                            }
                        }
                    }
                }
            }
        }
        
        
        // A target's distance runs from this unit's FrontPoint to the closer of the target's
        // FrontPoint and BackPoint. For example, a front 3 away and a back 2 away give 2. Seeding
        // with element 0 and replacing only on a strictly smaller value keeps the earliest hit on
        // ties.
        if (myTargetList_attack1.Count > 0) {
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            
            minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
        }
            
            
        for (int i = 0; i < myTargetList_attack1.Count; i++) {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack1) {
                minDistanceCharacter_attack1 = myTargetList_attack1[i];
                minDistance_attack1 = distanceCache;
            }
        }



        
        
        // Same nearest-target pick for slot 2.
        if (myTargetList_attack2.Count > 0) {
            minDistanceCharacter_attack2 = myTargetList_attack2[0];
            
            minDistance_attack2 = Mathf.Min((character.FrontPoint - myTargetList_attack2[0].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack2[0].BackPoint).magnitude);
        }
            
            
        for (int i = 0; i < myTargetList_attack2.Count; i++) {
            distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack2[i].FrontPoint).magnitude,
                (character.FrontPoint - myTargetList_attack2[i].BackPoint).magnitude);
            if (distanceCache < minDistance_attack2) {
                minDistanceCharacter_attack2 = myTargetList_attack2[i];
                minDistance_attack2 = distanceCache;
            }
        }





        // Attacks are tried in this order: a ready slot-1 skill, a ready slot-2 skill, then ready
        // slot-1 and slot-2 attacks of any type. A CurrentCD of zero or below counts as ready.
        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0) {
            // Slot 1 is always index 0 of AttackList, while slot 2 is located with IndexOf because
            // Init took it from the end of the list.
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            // The unit turns to face the target before returning, which skips the wait checks and
            // the warning scan.
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }

        if (attack2 != null && attack2.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0) {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }

        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0) {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack1);
            RefreshDebugLog();
            return;
        }

        if (attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0) {
            attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
            PrepareAttack = true;
            SwitchDirection(minDistanceCharacter_attack2);
            RefreshDebugLog();
            return;
        }
        
        
        

        //CD还没准备好
        float checkDis;

        checkDis = -1f;
        // A negative range marks that slot as unusable, so only the other slot's range is compared
        // with its nearest target. Example: attackDistance_1 of -1, attackDistance_2 of 5 and a
        // nearest slot-2 target 3 away give 5 > 3. The unit then waits in IDLE_FIGHT and a pause
        // is requested.
        if (character.CharacterData.attackDistance_1 < 0f) {
            checkDis = character.CharacterData.attackDistance_2;
            if (checkDis > minDistance_attack2) {
                hasFindOpponentButCDisNotOver = true;
                // justStopRun blocks Sense until WaitStupidTimeOver runs; clearing
                // stupidWaitInvoked tells the next Sense to schedule that call.
                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }

        checkDis = -1f;
        if (character.CharacterData.attackDistance_2 < 0f) {
            checkDis = character.CharacterData.attackDistance_1;
            if (checkDis > minDistance_attack1) {
                hasFindOpponentButCDisNotOver = true;
                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }
        
        checkDis = -1f;
        // With both ranges positive, the larger range is compared with either nearest distance.
        // For example, ranges 2 and 6 with a slot-2 target 4 away give 6 > 4, so the unit waits. A
        // range of exactly 0 satisfies none of these three checks.
        if (character.CharacterData.attackDistance_1 > 0f && character.CharacterData.attackDistance_2 > 0f) {
            checkDis = Mathf.Max(character.CharacterData.attackDistance_1, character.CharacterData.attackDistance_2);
            if (checkDis > minDistance_attack1 || checkDis > minDistance_attack2) {
                hasFindOpponentButCDisNotOver = true;
                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }



        // No attack is ready and no wait applies, so a scan of radius warningDistance looks for
        // opponents to walk toward. It filters by the character-level targetType rather than by an
        // attack's flags.
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0);

        if (hitCount_warning > 0) {

            for(int i = 0; i < hitCount_warning; i++) {
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();
                
                if (hitCharacter != null && hitCharacter != character && hitCharacter.TeamType != character.TeamType) {
                    if ((targetType & AttackTargetType.ToGround) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Ground) {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                    else if ((targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky) {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                    else if ((targetType & AttackTargetType.ToBuilding) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Building) {
                        myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                    }
                }
            }
            if (myTargetList_warning.Count > 0) {
                warning = true;
            }

            if (myTargetList_warning.Count > 0) {
                minDistanceCharacter_warning = myTargetList_warning[0];
                
                minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude,
                    (character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
            }
            else {
                // When the hits include no valid target, the side is cleared and the cycle ends
                // with warning still false.
                minDistanceCharacterIsInMyLeftOrRight = 0;
                return;
            }
            
            
            for (int i = 0; i < myTargetList_warning.Count; i++) {
                distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude,
                    (character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);
                if (distanceCache < minDistance_warning) {
                    minDistanceCharacter_warning = myTargetList_warning[i];
                    minDistance_warning = distanceCache;
                }
            }
            // This only records where the nearest warned target is; unlike SwitchDirection, it
            // does not turn the unit.
            if (minDistanceCharacter_warning.transform.position.x > character.transform.position.x) {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            } else {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
            
        }
        RefreshDebugLog();
        
        
    }

    /// <summary>
    /// Faces the unit toward the target along x and records the side; an equal x faces left (-1).
    /// </summary>
    private void SwitchDirection(Character target) {
        if(target.transform.position.x > character.transform.position.x) {
            minDistanceCharacterIsInMyLeftOrRight = 1;
            character.SwitchDirection(1);
        } else {
            minDistanceCharacterIsInMyLeftOrRight = -1;
            character.SwitchDirection(-1);
        }
    }

    private void RefreshDebugLog() {
        // Copies this cycle's list sizes to the debug display found in Init; the lists are cleared
        // at the start of FindTarget, so skipped scans report 0.
        debugLog.warningNum = myTargetList_warning.Count;
        debugLog.attack1Num = myTargetList_attack1.Count;
        debugLog.attack2Num = myTargetList_attack2.Count;
    }
}
