/*
 * Spawns and tracks the units of both teams in a fight. Init must run first. It works out stacked
 * ground and sky spawn rows from the mode's PointConfig and the global spacing values. It also
 * picks the opponent wave lists for the stage, or for a random endless stage, and loads the saved
 * teammate cooldowns. The CallTeammate and CallOpponent coroutines then feed GenerateOneUnit,
 * which pulls a pooled prefab, applies a Spine skin, places it on a spawn row unless a BornConfig
 * gives a position, and adds it to its team list. CHARACTER_DEAD events take dead units back out
 * of those lists.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;


namespace ZendaRa.StrategyGameKit {
    public class CharacterLoader : MonoBehaviour {
        /// <summary>
        /// Within this class only GroundSortingOrderMin is read, by GenerateBase; the other three
        /// bounds are not read here.
        /// </summary>
        [Header ("地面最外层角色层级")]
        public int GroundSortingOrderMax = 4000;
        [Header ("地面最内层角色层级")]
        public int GroundSortingOrderMin = 1000;

        [Header ("天空最外层角色层级")]
        public int SkySortingOrderMax = 3500;
        [Header ("天空最内层角色层级")]
        public int SkySortingOrderMin = 1500;

        /// <summary>
        /// Vertical bounds of the spawn bands, filled by Init from the first and last row of each
        /// band. They are a true min and max only while the global spacing values are not negative.
        /// </summary>
        [HideInInspector]
        public float GROUND_Y_MIN;
        [HideInInspector]
        public float GROUND_Y_MAX;
        [HideInInspector]
        public float SKY_Y_MIN;
        [HideInInspector]
        public float SKY_Y_MAX;

        /// <summary>
        /// Eight ground rows: indices 0 to 3 sit at the player X and 4 to 7 at the enemy X, each
        /// group stacked upward from CharacterBornOffsetY. GenerateOneUnit draws from the half that
        /// matches the unit's team.
        /// </summary>
        [HideInInspector]
        public Vector2[] groundBornPosition;

        /// <summary>
        /// Six sky rows: 0 to 2 on the player side, 3 to 5 on the enemy side.
        /// </summary>
        [HideInInspector]
        public Vector2[] skyBornPosition;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened
        /// loader.
        /// </summary>
        public static CharacterLoader Instance;
        /// <summary>
        /// Counts units made since the last Init; it supplies both the InstanceId and the number in
        /// each unit's name.
        /// </summary>
        private int totalCount;

        /// <summary>
        /// Highest value Endless_Round may reach: the "111" global value minus one.
        /// </summary>
        private int Endless_MaxLevel;
        /// <summary>
        /// Counts full passes through the endless loop list. CallOpponent stops after two passes
        /// and InstallEnemy resets it to 0.
        /// </summary>
        private int EndlessRepeatTimes;

        private Dictionary<string, CharacterData> characterDataDictionary;
        private Dictionary<string, NPCData> npcDataDictionary;

        /// <summary>
        /// Opponent waves of the current stage: the Init list plays once, then the Loop list
        /// repeats. In endless mode InstallEnemy replaces both lists each round.
        /// </summary>
        public List<CharacterUnit> OpponentContainer_Init { get; protected set; }
        public List<CharacterUnit> OpponentContainer_Loop { get; protected set; }
        /// <summary>
        /// Player-side spawn entries built by InstallPlayer; each nextGap is a live countdown in
        /// seconds, driven by CallTeammate.
        /// </summary>
        public List<CharacterUnit> TeammateContainer { get; protected set; }

        /// <summary>
        /// Living units per team; GenerateOneUnit adds to these lists and OnCharacterDead removes
        /// from them.
        /// </summary>
        public List<Character> OpponentTeamList { get; protected set; }
        public List<Character> PlayerTeamList { get; protected set; }

        /// <summary>
        /// Offset added to numeric NPC Ids in endless mode. Init sets it to -1, so the first
        /// InstallEnemy call brings it to 0.
        /// </summary>
        public int Endless_Round { get; set; }

        private string stageId;
        private void Awake () {
            Instance = this;
        }

        /// <summary>
        /// Listening follows the enabled state. The team lists must already exist, which Init
        /// ensures, before a CHARACTER_DEAD event arrives.
        /// </summary>
        private void OnEnable () {
            Singleton<XJEventManager>.Instance.AddListener (XJEventType.CHARACTER_DEAD, OnCharacterDead);
        }

        private void OnDisable () {
            Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.CHARACTER_DEAD, OnCharacterDead);

        }

        private void OnDestroy () {
            StopCoroutine (CallOpponent ());
            Instance = null;
        }

        /// <summary>
        /// Must run before any spawning, because it builds the spawn rows and team lists that
        /// GenerateOneUnit writes to. It reads PointConfig[0] in stage mode and PointConfig[1]
        /// otherwise, plus globalDataList entries 0 to 5, so those entries must exist.
        /// </summary>
        public void Init (string stageId) {
            this.stageId = stageId;

            PlayerTeamList = new List<Character> ();
            OpponentTeamList = new List<Character> ();
            TeammateContainer = new List<CharacterUnit> ();

            groundBornPosition = new Vector2[8];
            skyBornPosition = new Vector2[6];

            totalCount = 0;

            List<GlobalData> globalDataList = StrategyGameData.Instance.globalDataConfig.globalDataList;

            PointConfig pointConfig;
            if(StrategyGameData.Instance.currentGameMode == GameMode.Stage){
                pointConfig = FightSceneManager.Instance.PointConfig[0];
            }
             else{
                pointConfig = FightSceneManager.Instance.PointConfig[1];
            }
            

            // Each ground row sits above the previous one by globalDataList 0, 1 and 2. With
            // CharacterBornOffsetY at -2 and each step at 0.5, the rows are at y -2, -1.5, -1 and
            // -0.5 on both sides.
            groundBornPosition[0] = new Vector2 (pointConfig.PlayerBornPointX, pointConfig.CharacterBornOffsetY );
            groundBornPosition[1] = new Vector2 (pointConfig.PlayerBornPointX, groundBornPosition[0].y + globalDataList[0].value );
            groundBornPosition[2] = new Vector2 (pointConfig.PlayerBornPointX, groundBornPosition[1].y + globalDataList[1].value);
            groundBornPosition[3] = new Vector2 (pointConfig.PlayerBornPointX, groundBornPosition[2].y + globalDataList[2].value);

            groundBornPosition[4] = new Vector2 (pointConfig.EnemyBornPointX, pointConfig.CharacterBornOffsetY);
            groundBornPosition[5] = new Vector2 (pointConfig.EnemyBornPointX, groundBornPosition[4].y + globalDataList[0].value);
            groundBornPosition[6] = new Vector2 (pointConfig.EnemyBornPointX, groundBornPosition[5].y + globalDataList[1].value);
            groundBornPosition[7] = new Vector2 (pointConfig.EnemyBornPointX, groundBornPosition[6].y + globalDataList[2].value);

            // The sky band starts half of the first ground step plus globalDataList[5] above the
            // lowest ground row, then steps up by entries 3 and 4. With offset -2, first step 0.5
            // and entry 5 at 3, sky row 0 is at y 1.25.
            skyBornPosition[0] = new Vector2 (pointConfig.PlayerBornPointX, pointConfig.CharacterBornOffsetY + globalDataList[0].value / 2 + globalDataList[5].value );
            skyBornPosition[1] = new Vector2 (pointConfig.PlayerBornPointX, skyBornPosition[0].y + globalDataList[3].value );
            skyBornPosition[2] = new Vector2 (pointConfig.PlayerBornPointX, skyBornPosition[1].y + globalDataList[4].value);
            skyBornPosition[3] = new Vector2 (pointConfig.EnemyBornPointX, pointConfig.CharacterBornOffsetY  + globalDataList[0].value / 2 + globalDataList[5].value );
            skyBornPosition[4] = new Vector2 (pointConfig.EnemyBornPointX, skyBornPosition[3].y + globalDataList[3].value);
            skyBornPosition[5] = new Vector2 (pointConfig.EnemyBornPointX, skyBornPosition[4].y + globalDataList[4].value);

            GROUND_Y_MIN = groundBornPosition[0].y;
            GROUND_Y_MAX = groundBornPosition[3].y;
            SKY_Y_MIN = skyBornPosition[0].y;
            SKY_Y_MAX = skyBornPosition[2].y;

            // Stage mode takes its waves from the chosen stage; endless mode sets them in
            // InstallEnemy instead.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Stage) {
                StageData npcStageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId];
                OpponentContainer_Init = npcStageData.opponentunitList_Init;
                OpponentContainer_Loop = npcStageData.opponentunitList_Loop;
            }

            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless) {
                Endless_Round = -1;
                Endless_MaxLevel = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["111"].value - 1;
                InstallEnemy ();
            }

            // Assigned before InstallPlayer, because InstallPlayer looks up each teammate's CDTime
            // here.
            characterDataDictionary = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
            npcDataDictionary = StrategyGameData.Instance.npcConfig.npcDataDictionary;
            InstallPlayer ();
        }

        /// <summary>
        /// Builds the leader unit from a clone of the "997" record. Attack comes from the profile's
        /// weapon, and defence and hp from its equipment. The Id "Player" is what GenerateOneUnit
        /// checks to skip the born event, apply the weapon skin and mark the leader.
        /// </summary>
        public Character GeneratePlayer (Vector3 position) {
            Dictionary<string, WeaponData> weaponDataDictionary = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            Dictionary<string, EquipData> equipDataDictionary = StrategyGameData.Instance.equipConfig.equipDataDictionary;
            CharacterData characterData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["997"].Clone();
            characterData.Id = "Player";
            characterData.attack = weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId].Attack;
            characterData.defence = equipDataDictionary[StrategyGameData.Instance.profile.EquipId].defence;
            characterData.hp = equipDataDictionary[StrategyGameData.Instance.profile.EquipId].hp;
            characterData.resourceFileName = "Player";
            return GenerateOneUnit (characterData, TeamType.Player, new BornConfig (position));
        }

        /// <summary>
        /// Builds a team base from a clone of the "998" record. The Id "Base" makes GenerateOneUnit
        /// set IsBase, and makes ChangeSkin pick skin "0" at level 0.
        /// </summary>
        public Character GenerateBase (TeamType teamType, Vector3 position) {
            CharacterData characterData = characterDataDictionary["998"].Clone();
            characterData.Id = "Base";
            characterData.selfType = CharacterType.Base;

            if (teamType == TeamType.Player) {
                characterData.resourceFileName = "PlayerBase";
                // Level 0 uses the root hp; level n uses growList[n - 1], so level 2 reads
                // growList[1].
                if (characterData.Level == 0) {
                    characterData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].hp;
                } else {
                    characterData.hp = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].growList[characterData.Level - 1].hp;
                }
            }

            if (teamType == TeamType.Opponent) {
                characterData.resourceFileName = "EnemyBase";
                if (StrategyGameData.Instance.currentGameMode == GameMode.Stage) {
                    characterData.hp = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId].statueHp;
                } else {
                    // In endless mode the enemy base gets float.MaxValue hp.
                    characterData.hp = float.MaxValue;
                }
            }

            characterData.deathType = DeathType.ParticleAndAnimation;
            Character character = GenerateOneUnit (characterData, teamType, new BornConfig (position));
            // With the default GroundSortingOrderMin of 1000, the base mesh gets order 100, so it
            // draws under meshes with a higher sortingOrder.
            character.transform.Find ("Skeleton").GetComponent<MeshRenderer> ().sortingOrder = GroundSortingOrderMin - 900;
            return character;
        }

        /// <summary>
        /// Chooses a skin for player-side units. Id "999" sets the default skin on the first
        /// SkeletonAnimation only. A positive Level applies growList[Level - 1].skeletonName to
        /// every skeleton; otherwise bases get skin "0" and other units "1". After each SetSkin,
        /// SetSlotsToSetupPose and AnimationState.Apply refresh the slots so the new skin's
        /// attachments show at once.
        /// </summary>
        private void ChangeSkin (GameObject unitObject, CharacterData characterData) {
            if (characterData == null) {
                Debug.LogError ("characterData = null, 换装失败");
                return;
            }

            SkeletonAnimation[] skeletons = unitObject.GetComponentsInChildren<SkeletonAnimation> ();
            if (characterData.Id.Equals ("999")) {
                skeletons[0].Skeleton.SetSkin ("default");
                skeletons[0].Skeleton.SetSlotsToSetupPose ();
                skeletons[0].AnimationState.Apply (skeletons[0].Skeleton);
            } else if (characterData.Level > 0) {
                for (int i = 0; i < skeletons.Length; i++) {
                    skeletons[i].Skeleton.SetSkin (characterData.growList[characterData.Level - 1].skeletonName);
                    skeletons[i].Skeleton.SetSlotsToSetupPose ();
                    skeletons[i].AnimationState.Apply (skeletons[i].Skeleton);
                }
            } else {
                for (int i = 0; i < skeletons.Length; i++) {
                    if (characterData.Id.Equals ("Base")) {
                        skeletons[i].Skeleton.SetSkin ("0");
                    } else {
                        skeletons[i].Skeleton.SetSkin ("1");
                    }
                    skeletons[i].Skeleton.SetSlotsToSetupPose ();
                    skeletons[i].AnimationState.Apply (skeletons[i].Skeleton);
                }
            }
        }

        /// <summary>
        /// Skins enemy units from npcData.skinName. The Id needs at least three characters for
        /// Substring. An Id starting with "999" only changes initialSkinName on the first
        /// SkeletonAnimation.
        /// </summary>
        private void ChangeSkin (GameObject unitObject, NPCData npcData) {
            if (npcData == null) {
                Debug.LogError ("npcData = null, 换装失败");
                return;
            }

            if (npcData.Id.Substring (0, 3).Equals ("999")) {
                unitObject.GetComponentInChildren<SkeletonAnimation> ().initialSkinName = "default";
            } else {
                SkeletonAnimation[] skeletons = unitObject.GetComponentsInChildren<SkeletonAnimation> ();
                for (int i = 0; i < skeletons.Length; i++) {
                    skeletons[i].Skeleton.SetSkin (npcData.skinName);
                    skeletons[i].Skeleton.SetSlotsToSetupPose ();
                    skeletons[i].AnimationState.Apply (skeletons[i].Skeleton);
                }
            }
        }

        /// <summary>
        /// Gives both the Skeleton and BoneFollow children the skin named by the profile weapon's
        /// WeaponSpriteName; the prefab must have both, each with a SkeletonAnimation.
        /// </summary>
        private void ChangeSkinForPlayer (GameObject player) {
            Dictionary<string, WeaponData> weaponDataDictionary = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            string weaponId = StrategyGameData.Instance.profile.WeaponId;
            SkeletonAnimation[] skeletons = new SkeletonAnimation[2];
            skeletons[0] = player.transform.FindDeepChild ("Skeleton").GetComponent<SkeletonAnimation> ();
            skeletons[1] = player.transform.FindDeepChild ("BoneFollow").GetComponent<SkeletonAnimation> ();
            for (int i = 0; i < skeletons.Length; i++) {
                skeletons[i].Skeleton.SetSkin (weaponDataDictionary[weaponId].WeaponSpriteName);
                skeletons[i].Skeleton.SetSlotsToSetupPose ();
                skeletons[i].AnimationState.Apply (skeletons[i].Skeleton);
            }
        }

        /// <summary>
        /// Central spawn path used by every other generator. A BornConfig fixes the position;
        /// without one, the unit goes to a random row on its team's side of groundBornPosition or
        /// skyBornPosition. The unit joins its team list before Initialize runs and gets InstanceId
        /// equal to totalCount before the increment. So the first unit after Init has id 0 and a
        /// name ending in "No.1".
        /// </summary>
        public Character GenerateOneUnit (CharacterData characterData, TeamType teamType, BornConfig bornConfig = null, NPCData npcData = null) {
            // The born notification, sent with the Id as sender, goes out only for ordinary
            // player-team units: not for the leader and not for bases.
            if (!characterData.Id.Equals ("Player") && characterData.selfType != CharacterType.Base && teamType == TeamType.Player) {
                Singleton<XJEventManager>.Instance.PostNotification (XJEventType.CHARACTER_BORN, characterData.Id, System.EventArgs.Empty);
            }

            GameObject unitObject = ResourceManager.Instance.GetObjectFromPool ("Prefab/Character/" + characterData.resourceFileName, true, 1, typeof (Character), false);
            unitObject.SetActive (true);
            if (teamType == TeamType.Player) {
                if (!characterData.Id.Equals ("Player")) {
                    ChangeSkin (unitObject, characterData);
                } else {
                    ChangeSkinForPlayer (unitObject);
                }
            } else {
                // Enemies without npcData keep whatever skin the pooled object already has.
                if (npcData != null) {
                    ChangeSkin (unitObject, npcData);
                }
            }
            Character character = unitObject.GetComponent<Character> ();

            // A selfType outside the listed cases leaves position and name as the pool returned
            // them.
            if (teamType == TeamType.Player) {
                switch (characterData.selfType) {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                    case CharacterType.Base:
                        // Integer Random.Range excludes its maximum, so this yields 0 to 3. The
                        // groundIndex is drawn even when bornConfig supplies the position.
                        int groundIndex = Random.Range (0, 4);
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            unitObject.transform.position = new Vector3 (groundBornPosition[groundIndex].x, groundBornPosition[groundIndex].y, 0);
                        }
                        
                        unitObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Sky:
                        int skyIndex = Random.Range (0, 3);
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            unitObject.transform.position = new Vector3 (skyBornPosition[skyIndex].x, skyBornPosition[skyIndex].y, 0);
                        }
                        unitObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    // Magic units without a BornConfig use row 0, the lowest player ground row.
                    case CharacterType.Magic:
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            unitObject.transform.position = new Vector3 (groundBornPosition[0].x, groundBornPosition[0].y, 0);
                        }
                        unitObject.name = "Player" + characterData.name + " - No." + (totalCount + 1);
                        break;
                }

                unitObject.layer = LayerMask.NameToLayer ("Player");
            } else {
                switch (characterData.selfType) {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                    case CharacterType.Base:
                        // Enemy rows are the upper half of each array: 4 to 7 on the ground and 3
                        // to 5 in the sky.
                        int groundIndex = Random.Range (4, 8);
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            unitObject.transform.position = new Vector3 (groundBornPosition[groundIndex].x, groundBornPosition[groundIndex].y, 0);
                        }
                        unitObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Sky:
                        int skyIndex = Random.Range (3, 6);
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            unitObject.transform.position = new Vector3 (skyBornPosition[skyIndex].x, skyBornPosition[skyIndex].y, 0);
                        }
                        unitObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);
                        break;
                    case CharacterType.Magic:
                        if(bornConfig != null){
                            unitObject.transform.position = bornConfig.BornPosition;
                        }
                        else{
                            // Enemy magic units default to row 4, the lowest enemy ground row.
                            unitObject.transform.position = new Vector3 (groundBornPosition[4].x, groundBornPosition[4].y, 0);
                        }
                        
                        unitObject.name = "Enemy" + characterData.name + " - No." + (totalCount + 1);

                        break;
                }

                unitObject.layer = LayerMask.NameToLayer ("Enemy");
                character.startFacingDirection = -1;
            }

            if (characterData.Id.Equals ("Player")) {
                character.IsLeaderPlayer = true;
            }

            // Records the final position, whichever branch chose it.
            character.BornPosition = unitObject.transform.position;

            if (teamType == TeamType.Player) {
                PlayerTeamList.Add (character);
            } else if (teamType == TeamType.Opponent) {
                OpponentTeamList.Add (character);
            }
            if (characterData.Id.Equals ("Base")) {
                character.IsBase = true;
            }
            character.Initialize (teamType, characterData, CharacterState.IDLE_FIGHT, npcData);
            character.InstanceId = totalCount;
            totalCount++;
            return character;
        }

        /// <summary>
        /// Spawns characterData.count units at random rows, waiting bornGap seconds after each one,
        /// the last included; a count of 0 spawns nothing. It must be run with StartCoroutine.
        /// </summary>
        public IEnumerator GenerateUnits(CharacterData characterData, TeamType teamType, NPCData npcData = null) {
            
                for (int i = 0; i < characterData.count; i++) {
                    GenerateOneUnit (characterData, teamType, npcData: npcData);
                    yield return Yielders.GetWaitForSeconds (characterData.bornGap);
                }
        }


        /// <summary>
        /// Runs once per frame for as long as the coroutine lives. Each teammate's nextGap falls by
        /// the frame time; when it drops below 0, one unit spawns and nextGap resets to CDTime.
        /// With CDTime 5 a unit appears about every 5 seconds, and any overshoot past zero is
        /// dropped rather than carried over.
        /// </summary>
        public IEnumerator CallTeammate () {
            while (true) {
                for (int i = 0; i < TeammateContainer.Count; i++) {
                    TeammateContainer[i].nextGap -= Time.deltaTime;
                    if (TeammateContainer[i].nextGap < 0) {
                        GenerateOneUnit (StrategyGameData.Instance.characterDataConfig.characterDataDictionary[TeammateContainer[i].Id], TeamType.Player, null);
                        TeammateContainer[i].nextGap = characterDataDictionary[TeammateContainer[i].Id].CDTime;
                    }
                }                
                yield return null;
            }
        }

        /// <summary>
        /// Plays the opponent waves. Each wave entry starts its own GenerateUnits coroutine, so
        /// groups overlap, and nextGap is the wait before the next entry starts. Stage mode plays
        /// the Init list once, then repeats the Loop list without end if it has entries.
        /// </summary>
        public IEnumerator CallOpponent () {
            yield return Yielders.GetWaitForSeconds (0.2f);
            if (StrategyGameData.Instance.currentGameMode == GameMode.Stage) {
                for (int i = 0; i < OpponentContainer_Init.Count; i++) {
                    StartCoroutine (GenerateUnits (characterDataDictionary[npcDataDictionary[OpponentContainer_Init[i].Id].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Init[i].Id]));
                    yield return Yielders.GetWaitForSeconds (OpponentContainer_Init[i].nextGap);
                }

                if (OpponentContainer_Loop.Count > 0) {
                    while (true) {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++) {
                            StartCoroutine (GenerateUnits (characterDataDictionary[npcDataDictionary[OpponentContainer_Loop[i].Id].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Loop[i].Id]));
                            yield return Yielders.GetWaitForSeconds (OpponentContainer_Loop[i].nextGap);
                        }
                    }
                }

            }

            // Endless mode shifts each numeric NPC Id by Endless_Round: Id "1001" in round 2 looks
            // up "1003", which must exist in npcDataDictionary. The Loop list plays twice, then
            // InstallEnemy picks a new stage and round, and the coroutine starts a new run of
            // itself unless the game has ended.
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless) {
                for (int i = 0; i < OpponentContainer_Init.Count; i++) {

                    StartCoroutine (GenerateUnits (characterDataDictionary[npcDataDictionary[(int.Parse (OpponentContainer_Init[i].Id) + Endless_Round).ToString ()].characterId], TeamType.Opponent, npcDataDictionary[(int.Parse (OpponentContainer_Init[i].Id) + Endless_Round).ToString ()]));
                    yield return Yielders.GetWaitForSeconds (OpponentContainer_Init[i].nextGap);
                }

                if (OpponentContainer_Loop.Count > 0) {
                    while (EndlessRepeatTimes < 2) {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++) {

                            StartCoroutine (GenerateUnits (characterDataDictionary[npcDataDictionary[(int.Parse (OpponentContainer_Loop[i].Id) + Endless_Round).ToString ()].characterId], TeamType.Opponent, npcDataDictionary[(int.Parse (OpponentContainer_Loop[i].Id) + Endless_Round).ToString ()]));
                            yield return Yielders.GetWaitForSeconds (OpponentContainer_Loop[i].nextGap);
                        }
                        EndlessRepeatTimes++;
                    }
                }
                InstallEnemy ();
                StopCoroutine (CallOpponent());
                if (!FightSceneManager.Instance.GameEnd) {
                    StartCoroutine (CallOpponent ());
                }
            }
        }
        /// <summary>
        /// Reads the saved teammate Ids and queues each one with nextGap set to its CDTime, so each
        /// teammate first spawns one full cooldown after CallTeammate starts. An empty first entry
        /// leaves the container empty; every Id must be a key of characterDataDictionary.
        /// </summary>
        private void InstallPlayer () {
            TeammateContainer.Clear ();
            var configList = PlayerPrefsX.GetStringArray (KeyCenter.FightCandidateConfigKey);
            if (configList[0].Equals ("")) {
                return;
            }
            for (int i = 0; i < configList.Length; i++) {
                CharacterUnit unit = new CharacterUnit ();
                unit.Id = configList[i];
                unit.nextGap = characterDataDictionary[configList[i]].CDTime;
                TeammateContainer.Add (unit);
            }
        }
        /// <summary>
        /// Each call raises the round by one until it reaches Endless_MaxLevel, then holds it.
        /// With "111" at 3, rounds go 0, 1, 2, 2, ...
        /// </summary>
        private void InstallEnemy () {
            EndlessRepeatTimes = 0;
            if (Endless_Round < Endless_MaxLevel) {
                Endless_Round++;
            }
            // The stage Id returned by RandomAEndlessStage must be a key of stageDataDictionary.
            string endlessStageId = StrategyGameData.Instance.stageDataConfig.RandomAEndlessStage ();
            StageData npcStageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[endlessStageId];
            OpponentContainer_Init = npcStageData.opponentunitList_Init;
            OpponentContainer_Loop = npcStageData.opponentunitList_Loop;
            Debug.Log ("随机到" + npcStageData.id);
        }

        /// <summary>
        /// Removes the dead unit from the list matching the team in DeathEventArgs. The sender must
        /// be a Character and e a DeathEventArgs, or the casts throw.
        /// </summary>
        private void OnCharacterDead (object sender, System.EventArgs e) {
            DeathEventArgs deathEventArgs = (DeathEventArgs) e;

            if (deathEventArgs.TeamType == TeamType.Opponent) {
                OpponentTeamList.Remove ((Character) sender);
            } else if (deathEventArgs.TeamType == TeamType.Player) {
                PlayerTeamList.Remove ((Character) sender);
            }
        }

        /// <summary>
        /// Sets every unit still in either team list to IDLE_FREE.
        /// </summary>
        public void AllReturnIdle () {
            for (int i = 0; i < PlayerTeamList.Count; i++) {
                PlayerTeamList[i].State = CharacterState.IDLE_FREE;
            }

            for (int i = 0; i < OpponentTeamList.Count; i++) {
                OpponentTeamList[i].State = CharacterState.IDLE_FREE;
            }
        }

    }

}
