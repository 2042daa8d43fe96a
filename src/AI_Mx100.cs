/*
 * Drives a fighting unit's behaviour on each tick. Sense decides whether the unit may act. Decide
 * calls FindTarget and turns its result into a movement state, a facing and an input axis.
 * FindTarget overlaps a circle for each attack slot's range, keeps enemy hits the attack can
 * strike, picks the nearest one per slot and, if an attack is off cooldown, has Attacks_Mx100
 * prepare it. If a target is within range but no attack is ready, it stops the unit for a random
 * pause that Sense enforces. Otherwise a warning circle finds an enemy to walk toward or falls
 * back to a team-based direction; Init must run first, since it creates the lists and buffers.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AI_Mx100 : AI
{
	/// <summary>
	/// Both properties only forward to the AI base members.
	/// </summary>
	public override CharacterPart DamagePart { get => base.DamagePart; set => base.DamagePart = value; }
	public override Character CurrentTarget { get => base.CurrentTarget; set => base.CurrentTarget = value; }

	/// <summary>
	/// Active attacks for data slots 1 and 2; each is null when its id is "-1" or its attack is
	/// passive.
	/// </summary>
	private Attack attack1;
	private Attack attack2;
	private System.Collections.Generic.Dictionary<string, AttackData> attackDataDictionary;
	private Attacks_Mx100 attacks_Mx100;
	private GameObject skeleton;
	private Transform aimPoint;
	public DebugLog debugLog;
	/// <summary>
	/// Bounds, in seconds, of the random pause that Sense schedules after FindTarget stops the unit
	/// beside a target whose attacks are still cooling down.
	/// </summary>
	public float StupidTimeMin;
	public float StupidTimeMax;
	/// <summary>
	/// False means a pause has been requested but not yet scheduled; Sense sets it back to true as
	/// it calls Invoke, so each stop starts only one timer.
	/// </summary>
	private bool stupidWaitInvoked;
	private CharacterState decideResult;
	/// <summary>
	/// Nearest valid target per scan and its distance; distances start at float.MaxValue, so a slot
	/// with no target never passes a range comparison.
	/// </summary>
	private Character minDistanceCharacter_attack1;
	private Character minDistanceCharacter_attack2;
	private Character minDistanceCharacter_warning;
	private float minDistance_attack1;
	private float minDistance_attack2;
	private float minDistance_warning;
	/// <summary>
	/// Side of the chosen target: -1 left, 1 right, 0 none. FindTarget does not clear it on entry,
	/// so a value can carry over from an earlier scan.
	/// </summary>
	private int minDistanceCharacterIsInMyLeftOrRight;
	private float distanceCache;
	private Character hitCharacter;
	private AttackTargetType targetType;
	protected System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character> opponentTeamList;
	protected System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character> playerTeamList;
	private int layerMask;

	private int hitCount_warning;
	private int hitCount_attack1;
	private int hitCount_attack2;

	/// <summary>
	/// True when the last warning scan found at least one valid enemy; Decide then aims the input
	/// axis at minDistanceCharacter_warning.
	/// </summary>
	bool warning;
	public bool IsWarning
	{
		get
		{
			return warning;
		}
	}
	bool warningRangeHasTarget;
	public bool WarningRangeHasTarget
	{
		get
		{
			return warningRangeHasTarget;
		}
	}
	/// <summary>
	/// Set when a target lies within attack range but no attack could be prepared; Decide then
	/// holds the unit in IDLE_FIGHT.
	/// </summary>
	bool hasFindOpponentButCDisNotOver;
	/// <summary>
	/// Set by FindTarget when it has Attacks_Mx100 prepare an attack this scan, and cleared at the
	/// start of each scan.
	/// </summary>
	public bool PrepareAttack;

	/// <summary>
	/// Per-scan target lists and 100-entry hit buffers, created in Init; CircleCastNonAlloc drops
	/// any hits beyond the buffer length.
	/// </summary>
	System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character> myTargetList_attack1 = null;
	System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character> myTargetList_attack2 = null;
	System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character> myTargetList_warning = null;
	private RaycastHit2D[] raycastHit2DArray_attack1 = null;
	private RaycastHit2D[] raycastHit2DArray_attack2 = null;
	private RaycastHit2D[] raycastHit2DArray_warning = null;

	/// <summary>
	/// Needs Init to have run, because the lists are created there. Setting stupidWaitInvoked to
	/// true leaves no pause waiting to be scheduled.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		stupidWaitInvoked = true;
		minDistanceCharacterIsInMyLeftOrRight = 0;
		myTargetList_attack1.Clear();
		myTargetList_attack2.Clear();
		myTargetList_warning.Clear();
	}

	/// <summary>
	/// Resolves the attack slots from CharacterData and caches scene lookups and per-scan buffers.
	/// An attack id missing from attackDataDictionary throws KeyNotFoundException, because the
	/// indexer is used directly.
	/// </summary>
	public override void Init(Character character)
    {
		base.Init(character);

        myTargetList_attack1 = new System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character>();
		myTargetList_attack2 = new System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character>();
		myTargetList_warning = new System.Collections.Generic.List<ZendaRa.StrategyGameKit.Character>();
		raycastHit2DArray_attack1 = new RaycastHit2D[100];
		raycastHit2DArray_attack2 = new RaycastHit2D[100];
		raycastHit2DArray_warning = new RaycastHit2D[100];
		attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
		skeleton = transform.Find("Skeleton").gameObject;
		aimPoint = transform.FindDeepChild("AimPoint");
		debugLog = GetComponentInChildren<DebugLog>(true);

		// "-1" marks an empty attack slot. A PassiveAttack never enters AttackList, so its slot is
		// left null too, and slot 2's attack is the last one in the list.
		if (!character.CharacterData.attackId_1.Equals("-1"))
        {
			if(attackDataDictionary[character.CharacterData.attackId_1].attackType != AttackType.PassiveAttack)
            {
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
		// The cast requires this character's Attacks to be an Attacks_Mx100; any other type throws
		// InvalidCastException.
		attacks_Mx100 = (Attacks_Mx100)character.Attacks;
		targetType = character.CharacterData.targetType;
		stupidWaitInvoked = true;

	}




    /// <summary>
    /// Called by name through Invoke from Sense, so renaming it without changing the string means a
    /// pause never ends.
    /// </summary>
    void WaitStupidTimeOver()
    {
		justStopRun = false;
	}
	/// <summary>
	/// While true, Sense reports nothing to do. FindTarget sets it when it stops near a target, and
	/// WaitStupidTimeOver clears it.
	/// </summary>
	bool justStopRun;
	public override bool Sense()
    {
		//出生后不能立即战斗，需等待出生阶段最后走完
		if (character.JustBorn)
        {
			return false;
		}

		// A stop in FindTarget clears stupidWaitInvoked, so the first Sense after it schedules the
		// end of the pause once. For example, with bounds 0.5 and 1.5 the delay falls anywhere in
		// that span.
		if (!stupidWaitInvoked)
        {
			stupidWaitInvoked = true;
			Invoke("WaitStupidTimeOver", Random.Range(StupidTimeMin, StupidTimeMax));
		}
		if (justStopRun)
        {
			return false;
		}

        // Only a unit that is on the ground or idling in a fight may act.
        if (character.State == CharacterState.GROUND || character.State == CharacterState.IDLE_FIGHT)
        {
			return true;
		}

        return false;
	}

	/// <summary>
	/// UpdateTimer and the Damaged, Killed, OnGameWin and OnGameFail overrides below only forward
	/// to the base AI.
	/// </summary>
	public override bool UpdateTimer()
	{
		return base.UpdateTimer();
	}

	/// <summary>
	/// Runs a fresh FindTarget, then returns IDLE_FIGHT, which only turns the unit toward the
	/// target, or GROUND with the move axis held. While moving, it aims straight at the warning
	/// enemy when warning is set, and otherwise walks purely left or right.
	/// </summary>
	public override CharacterState Decide()
    {
		FindTarget();

        if (hasFindOpponentButCDisNotOver)
        {
			decideResult = CharacterState.IDLE_FIGHT;

			if(minDistanceCharacterIsInMyLeftOrRight == -1)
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
			decideResult = CharacterState.GROUND;

			character.Input.AxisState = ButtonState.DOWN_OR_HELD;

			if(minDistanceCharacterIsInMyLeftOrRight == -1)
            {
				if (warning)
				{
					// Normalized offset to the nearest warning enemy, so this axis can have a
					// vertical part, unlike the plain left or right fallback.
					character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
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
					character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
				}
				else
				{
					character.Input.Axis = Vector2.right;
				}
				character.SwitchDirection(1);
			}
			else if(character.TeamType == TeamType.Opponent)
            {
				if(transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                {
					if (warning)
					{
						character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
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
						character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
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
						character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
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
						character.Input.Axis = (minDistanceCharacter_warning.transform.position - transform.position).ToVector2().normalized;
					}
					else
					{
						character.Input.Axis = Vector2.right;
					}
					character.SwitchDirection(1);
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

	public override void OnGameWin(object sender, System.EventArgs e)
    {
		base.OnGameWin(sender, e);
	}
	public override void OnGameFail(object sender, System.EventArgs e)
    {
		base.OnGameFail(sender, e);
	}

	/// <summary>
	/// Recomputes everything on each call and ends in one of four ways: an attack prepared, a stop
	/// while cooldowns run, a warning target chosen, or a default direction.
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
			// A zero direction makes the cast an overlap test of a circle of attackDistance_1
			// around the unit's position. No layer mask is given, so team and type are filtered
			// below.
			hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_1, Vector2.zero, raycastHit2DArray_attack1);
			if (hitCount_attack1 > 0)
			{
				for (int i = 0; i < hitCount_attack1; i++)
				{
					hitCharacter = (raycastHit2DArray_attack1[i]).GetCharacter();
					// Own-team hits, this unit included, fail the team check. A hit is kept if the
					// attack's flags cover its type: ToGround matches Ground or Base, ToSky
					// matches Sky, and ToBuilding matches Building or Base. A character hit
					// through several colliders may be added more than once, which does not change
					// the nearest pick.
					if (hitCharacter != null && hitCharacter.TeamType != this.character.TeamType)
					{
						if ((attack1.attackData.targetType & AttackTargetType.ToGround) != 0 && (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base))
						{
							myTargetList_attack1.Add(hitCharacter);
						}
						else if ((attack1.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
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
		}

		if (attack2 != null)
		{
			// Same filtering as slot 1, using slot 2's range and target flags.
			hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.attackDistance_2, Vector2.zero, raycastHit2DArray_attack2);
			if (hitCount_attack2 > 0)
			{
				for (int i = 0; i < hitCount_attack2; i++)
				{
					hitCharacter = (raycastHit2DArray_attack2[i]).GetCharacter();
					if (hitCharacter != null && hitCharacter.TeamType != this.character.TeamType)
					{

						if ((attack2.attackData.targetType & AttackTargetType.ToGround) != 0 && (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base))
						{
							myTargetList_attack2.Add(hitCharacter);
						}
						else if ((attack2.attackData.targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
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
		}

		// Distance runs from this unit's FrontPoint to the nearer of the target's FrontPoint and
		// BackPoint. For example, with own front at (0,0), target front at (3,0) and target back
		// at (4,0), the distance is 3. Ties keep the earlier entry because the test is strict.
		if (myTargetList_attack1.Count > 0)
		{
			minDistanceCharacter_attack1 = myTargetList_attack1[0];
			minDistance_attack1 = Mathf.Min((character.FrontPoint - myTargetList_attack1[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[0].BackPoint).magnitude);
		}
		for (int i = 0; i < myTargetList_attack1.Count; i++)
		{
			distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack1[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack1[i].BackPoint).magnitude);
			if (distanceCache < minDistance_attack1)
			{
				minDistanceCharacter_attack1 = myTargetList_attack1[i];
				minDistance_attack1 = distanceCache;
			}
		}


		if (myTargetList_attack2.Count > 0)
		{
			minDistanceCharacter_attack2 = myTargetList_attack2[0];
			minDistance_attack2 = Mathf.Min((character.FrontPoint - myTargetList_attack2[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack2[0].BackPoint).magnitude);
		}
		for (int i = 0; i < myTargetList_attack2.Count; i++)
		{
			distanceCache = Mathf.Min((character.FrontPoint - myTargetList_attack2[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_attack2[i].BackPoint).magnitude);
			if (distanceCache < minDistance_attack2)
			{
				minDistanceCharacter_attack2 = myTargetList_attack2[i];
				minDistance_attack2 = distanceCache;
			}
		}


		// Priority order: a ready Skill in slot 1, a ready Skill in slot 2, then any ready attack
		// in slot 1, then in slot 2. Each branch returns before the warning scan, so warning stays
		// false and Decide walks toward the side that SwitchDirection set.
		if (attack1 != null && attack1.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
			attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
			PrepareAttack = true;
			SwitchDirection(minDistanceCharacter_attack1);
			RefreshDebugLog(0);

			return;
		}
		else if(attack2 != null && attack2.attackData.attackType == AttackType.Skill && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
			// Slot 2's index is looked up in AttackList, because attack2 was taken from the end of
			// that list.
			attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
			PrepareAttack = true;
			SwitchDirection(minDistanceCharacter_attack2);
			RefreshDebugLog(1);

			return;
		}
		else if(attack1 != null && minDistanceCharacter_attack1 != null && attack1.CurrentCD <= 0)
        {
			attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack1, 0);
			PrepareAttack = true;
			SwitchDirection(minDistanceCharacter_attack1);
			RefreshDebugLog(0);

			return;
		}
		else if(attack2 != null && minDistanceCharacter_attack2 != null && attack2.CurrentCD <= 0)
        {
			attacks_Mx100.PrepareAttackData(minDistanceCharacter_attack2, attacks_Mx100.AttackList.IndexOf(attack2));
			PrepareAttack = true;
			SwitchDirection(minDistanceCharacter_attack2);
			RefreshDebugLog(1);

			return;
		}
        else //目标是否在无敌范围外
        {
			float attackDistance = -1;
			if (character.CharacterData.attackDistance_1 < 0)
            {
				attackDistance = character.CharacterData.attackDistance_2;
				if(attackDistance > minDistance_attack2)
                {
					//是否寻找到攻击目标但CD时间未结束
					hasFindOpponentButCDisNotOver = true;
					SwitchDirection(minDistanceCharacter_attack2);
					// Stops the unit: Sense returns false until the pause it schedules on its next
					// call runs WaitStupidTimeOver.
					justStopRun = true;
					stupidWaitInvoked = false;
					return;
				}
			}
			if (character.CharacterData.attackDistance_2 < 0)
			{
				attackDistance = character.CharacterData.attackDistance_1;
				if (attackDistance > minDistance_attack1)
                {
					//是否寻找到攻击目标但CD时间未结束
					hasFindOpponentButCDisNotOver = true;
					SwitchDirection(minDistanceCharacter_attack1);
					justStopRun = true;
					stupidWaitInvoked = false;
					return;
				}
			}
			if(character.CharacterData.attackDistance_1 > 0 && character.CharacterData.attackDistance_2 > 0)
            {
				attackDistance = Mathf.Max(character.CharacterData.attackDistance_1, character.CharacterData.attackDistance_2);
				if (attackDistance > minDistance_attack1 || attackDistance > minDistance_attack2)
				{
					//是否寻找到攻击目标但CD时间未结束
					hasFindOpponentButCDisNotOver = true;
					SwitchDirection(minDistance_attack1 < minDistance_attack2 ? minDistanceCharacter_attack1 : minDistanceCharacter_attack2);
					justStopRun = true;
					stupidWaitInvoked = false;
					return;
				}
			}
		}

		// The warning circle filters by the character's own targetType rather than an attack's,
		// and it also excludes this unit explicitly.
		hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.warningDistance, Vector2.zero, raycastHit2DArray_warning);
		if (hitCount_warning > 0)
		{
			for (int i = 0; i < hitCount_warning; i++)
			{
				hitCharacter = (raycastHit2DArray_warning[i]).GetCharacter();
				if (hitCharacter != null && hitCharacter != character && hitCharacter.TeamType != this.character.TeamType)                
				{
					if ((targetType & AttackTargetType.ToGround) != 0 && (hitCharacter.CharacterData.selfType == CharacterType.Ground || hitCharacter.CharacterData.selfType == CharacterType.Base))
					{
						myTargetList_warning.Add((raycastHit2DArray_warning[i]).GetCharacter());
					}
					else if ((targetType & AttackTargetType.ToSky) != 0 && hitCharacter.CharacterData.selfType == CharacterType.Sky)
					{
						myTargetList_warning.Add((raycastHit2DArray_warning[i]).GetCharacter());
					}
					else if ((targetType & AttackTargetType.ToBuilding) != 0)
					{
						if (hitCharacter.CharacterData.selfType == CharacterType.Building || hitCharacter.CharacterData.selfType == CharacterType.Base)
						{
							myTargetList_warning.Add((raycastHit2DArray_warning[i]).GetCharacter());
						}
					}
				}
			}

			if (myTargetList_warning.Count > 0)
			{
				warning = true;
			}
			if (myTargetList_warning.Count > 0)
			{
				minDistanceCharacter_warning = myTargetList_warning[0];
				minDistance_warning = Mathf.Min((character.FrontPoint - myTargetList_warning[0].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[0].BackPoint).magnitude);
			}
			else
            {
				// Hits exist but none qualify. The side is cleared so Decide falls back to heading
				// for a base, and the debug log is left unrefreshed.
				minDistanceCharacterIsInMyLeftOrRight = 0;
				return;
			}
			for (int i = 0; i < myTargetList_warning.Count; i++)
			{
				distanceCache = Mathf.Min((character.FrontPoint - myTargetList_warning[i].FrontPoint).magnitude, (character.FrontPoint - myTargetList_warning[i].BackPoint).magnitude);
				if (distanceCache < minDistance_warning)
				{
					minDistanceCharacter_warning = myTargetList_warning[i];
					minDistance_warning = distanceCache;
				}
			}

			// A target at the same x counts as being on the left.
			if(minDistanceCharacter_warning.transform.position.x > character.transform.position.x)
            {
				minDistanceCharacterIsInMyLeftOrRight = 1;
			}
            else
            {
				minDistanceCharacterIsInMyLeftOrRight = -1;
			}
		}
		else
        {
            // Nothing overlaps the warning circle. A player unit defaults to the right and an
            // opponent to the left; any other team keeps its previous side.
            if (this.character.TeamType == TeamType.Player)
            {
				minDistanceCharacterIsInMyLeftOrRight = 1;
			}
            if (this.character.TeamType == TeamType.Opponent)
            {
				minDistanceCharacterIsInMyLeftOrRight = -1;
			}
		}

		RefreshDebugLog(-1);

	}

	/// <summary>
	/// Records the target's side and turns the character to face it, counting an equal x as left.
	/// The target must not be null.
	/// </summary>
	void SwitchDirection(Character target)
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
    /// Copies this scan's counts and nearest attack targets to the DebugLog found in Init.
    /// skillIndex is 0 or 1 for the prepared slot and -1 when none was prepared.
    /// </summary>
    void RefreshDebugLog(int skillIndex)
	{
		debugLog.warningNum = myTargetList_warning.Count;
		debugLog.attack1Num = myTargetList_attack1.Count;
		debugLog.attack2Num = myTargetList_attack2.Count;
		debugLog.MinDistanceCharacter1 = minDistanceCharacter_attack1;
		debugLog.MinDistanceCharacter2 = minDistanceCharacter_attack2;
		debugLog.SkillIndex = skillIndex;
	}
}
