/*
 * Decides actions for a player unit that never walks. Each cycle it scans a circle of attack slot
 * 1's range for opponents that attack can hit, and readies the attack on the nearest one once the
 * cooldown is over. Otherwise it keeps the unit in IDLE_FIGHT. Sense stops thinking while the unit
 * is attacking or is neither grounded nor idle in a fight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class PlayerAI : AI {
    private Attack attack1;

    private Dictionary<string, AttackData> attackDataDictionary;

    private Attacks_Player attacks_Player;

    private GameObject skeleton;

    private Transform aimPoint;
    
    public DebugLog debugLog;

    private CharacterState decideResult;

    private Character minDistanceCharacter_attack1;

    private float minDistance_attack1 = 0;

    private int minDistanceCharacterIsInMyLeftOrRight = 0;
    private float distanceCache;
    private Character hitCharacter;

    private AttackTargetType targetType;

    protected List<Character> opponentTeamList;

    protected List<Character> playerTeamList;

    private int layerMask;
    private int hitCount_attack1 = 0;

    /// <summary>
    /// Set when an opponent is within slot 1's range while the attack is still cooling down.
    /// </summary>
    private bool hasFindOpponentButCDisNotOver = false;
    public bool PrepareAttack = false;

    private List<Character> myTargetList_attack1;
    
    private RaycastHit2D[] raycastHit2DArray_attack1;

    public override Character CurrentTarget {
        get => base.CurrentTarget;
        set => base.CurrentTarget = value;
    }

    public override void Reset() {
        base.Reset();
        minDistanceCharacterIsInMyLeftOrRight = 0;
    }

    public override void Init(Character character) {
        base.Init(character);
        myTargetList_attack1 = new List<Character>();
        // A 100-hit buffer reused by every scan; hits beyond 100 are dropped.
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        debugLog = GetComponentInChildren<DebugLog>(true);
        
        if (!character.CharacterData.attackId_1.Equals("-1")) {
            if(attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
                attack1 = character.Attacks.AttackList[0];
            else
                attack1 = null;
        } else {
            attack1 = null;
        }
        
        // The cast requires the character's Attacks to be an Attacks_Player; any other type throws
        // InvalidCastException.
        attacks_Player = (Attacks_Player)character.Attacks; 
        targetType = character.CharacterData.targetType;
    }

    
    public override bool Sense() {
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT) {

            // Thinking is skipped while IsAttacking is true, so Decide cannot prepare another
            // attack during one.
            if (character.Attacks.IsAttacking) {
                return false;
            }
            
            return true;
        }
        return false;
    }

    public override bool UpdateTimer() {
        return base.UpdateTimer();
    }

    public override CharacterState Decide() {
        FindTarget();
        // Both outcomes return IDLE_FIGHT; only the no-wait path also sets a zero movement axis
        // and marks it held.
        if (hasFindOpponentButCDisNotOver) {
            decideResult = CharacterState.IDLE_FIGHT;
        } else {
            character.Input.Axis = Vector2.zero;
            decideResult = CharacterState.IDLE_FIGHT;
            character.Input.AxisState = ButtonState.DOWN_OR_HELD;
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

    private void FindTarget() {
        minDistanceCharacter_attack1 = null;

        minDistance_attack1 = float.MaxValue;
        hitCharacter = null;

        hitCount_attack1 = 0;

        hasFindOpponentButCDisNotOver = false;
        PrepareAttack = false;


        myTargetList_attack1.Clear();
        
        opponentTeamList = CharacterLoader.Instance.OpponentTeamList;
        playerTeamList = CharacterLoader.Instance.PlayerTeamList;

        // An empty or passive attack slot 1 leaves attack1 null, and then nothing is cast.
        if (attack1 != null)
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1, 0);
        
        // hitCount_attack1 stays 0 when no cast ran, so attack1 is never dereferenced below while
        // it is null.
        if (hitCount_attack1 > 0) {
            for (int i = 0; i < hitCount_attack1; i++) {
                hitCharacter = (raycastHit2DArray_attack1[i]).GetCharacter();
                if (hitCharacter != null) {
                    if(hitCharacter.TeamType != character.TeamType) {
                        // Base-type characters are accepted under either the ground flag or the
                        // building flag; Sky needs the sky flag.
                        if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0 &&
                            (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base)) {
                            myTargetList_attack1.Add(hitCharacter);
                        } else if((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky) {
                            myTargetList_attack1.Add(hitCharacter);
                        } else if((attack1.attackData.targetType & AttackTargetType.ToBuilding) != 0) {
                            if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base) {
                                myTargetList_attack1.Add(hitCharacter);
                            }
                        }
                    }
                }
            }
        }
        
        // Picks the nearest target by the closer of its FrontPoint and BackPoint to this unit's
        // FrontPoint; ties keep the earliest hit.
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
        
        // A ready slot-1 skill is tried first, then a ready slot-1 attack of any type. Both pass
        // the attack id from CharacterData rather than a list index.
        if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0) {
            attacks_Player.PrepareAttackData(minDistanceCharacter_attack1, character.CharacterData.attackId_1);
            PrepareAttack = true;
            RefreshDebugLog();
            return;
        }
        if (attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0) {
            attacks_Player.PrepareAttackData(minDistanceCharacter_attack1, character.CharacterData.attackId_1);
            PrepareAttack = true;
            RefreshDebugLog();
            return;
        }

        //CD还没准备好
        if (character.CharacterData.attackDistance_2 < 0) {
            // When the second range is negative, a target closer than slot 1's range during the
            // cooldown makes Decide hold. Example: range 4 and a nearest target at 2.5 give 4 >
            // 2.5. With no target the distance stays float.MaxValue and the check fails.
            if (character.CharacterData.attackDistance_1 > minDistance_attack1) {
                hasFindOpponentButCDisNotOver = true;
                return;
            }
        }

        minDistanceCharacterIsInMyLeftOrRight = 0;
        
        RefreshDebugLog();
    }

    /// <summary>
    /// Shows the size of this cycle's slot-1 target list.
    /// </summary>
    private void RefreshDebugLog() {
        debugLog.attack1Num = myTargetList_attack1.Count;
    }
}
