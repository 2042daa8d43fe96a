/*
 * Drives the fight scene headlessly and checks spawning, damage, knock-up, death and pooling, win
 * and fail outcomes, stage awards, endless-mode drops and the debug test screen's controls. Most
 * tests start through StartBattle, which sets the game mode and optionally the team, loads
 * FightScene and counts GAME_WIN and GAME_FAIL events into wins and fails; the test-screen tests
 * use StartTestScene instead. Time moves only when a test calls Engine.Run or Engine.Step, so the
 * order of Kill, Run and the asserts decides which state each assert sees.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BattleTest : GameTest
{
    /// <summary>
    /// Outcome counters fed by the listeners added in StartBattle; xUnit builds a new instance per
    /// test, so each test starts at zero.
    /// </summary>
    private int wins;
    private int fails;
    /// <summary>
    /// Read once in StartBattle, so a test that wants endless mode must set this before calling it.
    /// </summary>
    private GameMode mode = GameMode.Stage;

    /// <summary>Boots, loads the fight scene as the home screen does, and counts the outcome events.</summary>
    private CharacterLoader StartBattle(params string[] team)
    {
        Boot();
        StrategyGameData.Instance.currentGameMode = mode;
        if (team.Length > 0)
        {
            // Only ids that are given replace the stored fight team; with none, whatever team is
            // already saved is used.
            PlayerPrefsX.SetStringArray(KeyCenter.FightCandidateConfigKey, team);
        }
        SceneManager.LoadScene("FightScene");
        // The listeners are added before the first Engine.Run, so outcome events raised while the
        // game runs are counted.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, (s, e) => wins++);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, (s, e) => fails++);
        // A short run lets the loaded scene start before CharacterLoader.Instance and its team
        // lists are read.
        Engine.Run(0.04f);
        return CharacterLoader.Instance;
    }

    /// <summary>Kills a unit the way Buff_ImmediatelyDie does: no blood left, then a hit.</summary>
    private static void Kill(Character character)
    {
        character.Blood = 0;
        character.CharacterHurtBox.Damage();
    }

    private static List<Character> Units(List<Character> team)
    {
        // Leaves only spawned units, e.g. a player list of base, hero and swordsman gives just the
        // swordsman.
        return team.Where(c => !c.IsBase && !c.IsLeaderPlayer).ToList();
    }

    [Fact]
    public void ABattleStartsWithTheBasesTheHeroAndTheFirstWave()
    {
        CharacterLoader loader = StartBattle();

        // At the start the player list holds the base and then the hero, and the opponent list
        // only its base; later tests index the lists by these positions.
        Character playerBase = loader.PlayerTeamList[0];
        Character hero = loader.PlayerTeamList[1];
        Character enemyBase = loader.OpponentTeamList.Single();
        Assert.True(playerBase.IsBase);
        Assert.True(enemyBase.IsBase);
        Assert.True(hero.IsLeaderPlayer);
        Assert.Equal(StrategyGameData.Instance.stageDataConfig.stageDataDictionary["1001"].statueHp, enemyBase.MaxBlood);
        Assert.Equal(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["998"].hp, playerBase.Blood);
        Assert.True(UI("FightView").gameObject.activeInHierarchy);
        Assert.False(UI("FightView/Button_stop").gameObject.activeSelf, "the pause button waits for guide step 17001");

        // The first entry of stage 1001 is NPC 20101, count 2, one second apart, at the enemy lanes.
        Engine.Run(1.5f);
        // By 1.5 s both entries of the wave, one second apart, have spawned.
        List<Character> wave = Units(loader.OpponentTeamList);
        Assert.Equal(2, wave.Count);
        Assert.All(wave, c => Assert.Equal("20101", c.NPCData.Id));
        Assert.All(wave, c => Assert.InRange(c.transform.position.x, 5f, 8f));
        Assert.All(wave, c => Assert.Equal(c.NPCData.hp, c.Blood));
    }

    [Fact]
    public void ThePauseButtonShowsOnceTheGuideHasPassedStep17001AndOpensThePause()
    {
        // Marked before the scene loads, so the fight view finds the guide step passed when it
        // sets up the pause button.
        PlayerPrefs.SetInt("17001", 1);
        StartBattle();
        Click("FightView/Button_stop");
        Assert.True(UI("PauseView").gameObject.activeInHierarchy);
        // The pause view stops game time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AUnitsAttackTakesBloodByTheFormulaOfItsData()
    {
        CharacterLoader loader = StartBattle("110");
        // By 5.5 s the chosen unit has spawned, and it is the only player unit besides the base
        // and the hero.
        Engine.Run(5.5f);
        Character swordsman = Units(loader.PlayerTeamList).Single();
        Assert.Equal("110", swordsman.CharacterData.Id);
        float full = swordsman.Blood;

        // Steps until the first hit lowers its blood, with a cap of 1000 steps, so exactly one hit
        // is measured.
        for (int i = 0; i < 1000 && swordsman.Blood == full; i++)
        {
            Engine.Step();
        }
        Character attacker = swordsman.DamageMovement.DamageInfo.DamageBox.Character;
        Assert.Equal(TeamType.Opponent, attacker.TeamType);
        List<GlobalData> global = StrategyGameData.Instance.globalDataConfig.globalDataList;
        // Defence is scaled by global value 8 and reduces damage by d/(d+1), then global value 9
        // is added and the result rounded; e.g. d of 1, attack 20 and a flat 2 give round(20 × 0.5
        // + 2) = 12.
        float d = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["110"].defence * global[8].value;
        float expected = Mathf.Round(attacker.NPCData.attack * (1f - d / (d + 1f)) + global[9].value);
        Assert.Equal(full - expected, swordsman.Blood);
    }

    [Fact]
    public void AUnitWithAPassiveAttackInOneSlotFightsWithTheOther()
    {
        // Bone strike made passive, in the swordsman's first slot (AI_Mx100) and the archer's second (AI_Mx107).
        CharacterLoader loader = StartBattle("110", "111");
        StrategyGameData data = StrategyGameData.Instance;
        // These edits change the config entries held by StrategyGameData, which the units' attack
        // data is read from.
        data.attackDataConfig.attackDataDictionary["9991"].attackType = AttackType.PassiveAttack;
        CharacterData swordsman = data.characterDataConfig.characterDataDictionary["110"];
        swordsman.attackId_1 = "9991";
        swordsman.attackId_2 = "1101";
        swordsman.attackDistance_2 = 1.5f;
        CharacterData archer = data.characterDataConfig.characterDataDictionary["111"];
        archer.attackId_2 = "9991";
        archer.attackDistance_2 = 6f;

        // The passive attack fires once at spawn; a second attack is the unit's active one.
        bool[] fought = new bool[2];
        // Stops once both units have fought or after 1500 steps.
        for (int i = 0; i < 1500 && !(fought[0] && fought[1]); i++)
        {
            Engine.Step();
            foreach (Character unit in Units(loader.PlayerTeamList))
            {
                // The passive attack already counts once, so a count above 1 means the active
                // attack was used; the or-assignment keeps a true once set.
                fought[unit.CharacterData == swordsman ? 0 : 1] |= unit.Attacks.AttackCount > 1;
            }
        }
        Assert.True(fought[0], "the swordsman never attacked");
        Assert.True(fought[1], "the archer never attacked");
    }

    [Fact]
    public void AKnockedUpUnitLandsWithItsShadowAsBefore()
    {
        // The swordsman's slash knocks up (no box in the data does).
        CharacterLoader loader = StartBattle("110");
        DamageBoxData slash = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary["110101"];
        // Gives the slash a knock-up with a height of 1.
        slash.canBlastUp = true;
        slash.blastUpHeigh = 1f;
        Character grunt = null;
        for (int i = 0; i < 1000 && grunt == null; i++)
        {
            Engine.Step();
            // The first enemy unit found off the ground is the one knocked up.
            grunt = Units(loader.OpponentTeamList).FirstOrDefault(c => !c.Grounded);
        }
        Assert.NotNull(grunt);

        // Waits up to 200 steps for it to land.
        for (int i = 0; i < 200 && !grunt.Grounded; i++)
        {
            Engine.Step();
        }
        Assert.True(grunt.Grounded);
        Assert.Equal(Color.white, grunt.Shadow.color);
    }

    [Fact]
    public void AUnitAtZeroBloodDiesLeavesItsTeamAndGoesBackToThePool()
    {
        CharacterLoader loader = StartBattle();
        // At 0.5 s only the first unit of the wave is out, so Single finds it.
        Engine.Run(0.5f);
        Character grunt = Units(loader.OpponentTeamList).Single();

        Kill(grunt);

        // Death and removal from the team happen inside Kill, before any time passes.
        Assert.Equal(CharacterState.DEAD, grunt.State);
        Assert.DoesNotContain(grunt, loader.OpponentTeamList);
        // Six more seconds give the corpse time to be deactivated and returned to the pool.
        Engine.Run(6f);
        Assert.False(grunt.gameObject.activeSelf);
        Assert.True(grunt.isPooled);
        // A plain unit's death raises neither outcome.
        Assert.Equal(0, wins + fails);
    }

    [Fact]
    public void TheEnemyBasesDeathGivesOneWin()
    {
        CharacterLoader loader = StartBattle();
        Character enemyBase = loader.OpponentTeamList[0];
        Engine.Run(0.5f);

        // The base dies before the hero, so the game has already ended when the hero falls and no
        // fail is counted.
        Kill(enemyBase);
        Kill(FightSceneManager.Instance.MainPlayer);
        Engine.Run(2f);

        Assert.Equal(1, wins);
        Assert.Equal(0, fails);
        Assert.True(FightSceneManager.Instance.GameEnd);
        Assert.True(UI("WinView").gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheHerosDeathGivesOneFail()
    {
        CharacterLoader loader = StartBattle();
        Character hero = FightSceneManager.Instance.MainPlayer;
        Assert.Same(loader.PlayerTeamList[1], hero);
        Engine.Run(0.5f);

        // The mirror case: the hero dies first, so the later base death gives no win.
        Kill(hero);
        Kill(loader.OpponentTeamList[0]);
        Engine.Run(2f);

        Assert.Equal(CharacterState.DEAD, hero.State);
        Assert.DoesNotContain(hero, loader.PlayerTeamList);
        Assert.Equal(0, wins);
        Assert.Equal(1, fails);
        Assert.True(UI("FailView").gameObject.activeInHierarchy);
    }

    /// <summary>Starts the test scene as the editor's Play does: the scene creates the framework itself.</summary>
    private FightViewTest StartTestScene()
    {
        SceneManager.LoadScene("FightScene_Test");
        // The scene builds its framework itself, so this steps, up to 500 times, until the test
        // view exists.
        for (int i = 0; i < 500 && UI("FightViewTest") == null; i++)
        {
            Engine.Step();
        }
        // One more step before the view's fields are used.
        Engine.Step();
        return UI("FightViewTest").GetComponent<FightViewTest>();
    }

    [Fact]
    public void TheTestScreenChangesTheStageAndTheTimeScale()
    {
        FightViewTest view = StartTestScene();
        List<Character> firstTeam = CharacterLoader.Instance.PlayerTeamList;

        // An unknown stage id only puts the not-found text in the field; the team list object
        // stays the same, so nothing was reloaded.
        view.stageIdInputField.text = "9999";
        Click("FightViewTest/Button_stage");
        Assert.Equal("不存在", view.stageIdInputField.text);
        Assert.Same(firstTeam, CharacterLoader.Instance.PlayerTeamList);

        view.stageIdInputField.text = "1001";
        Click("FightViewTest/Button_stage");
        Assert.Equal("跳关(当前: 1001)", view.stageIdText.text);
        Engine.Run(1f);
        // A new team list object shows the stage was reloaded.
        Assert.NotSame(firstTeam, CharacterLoader.Instance.PlayerTeamList);
        Assert.True(CharacterLoader.Instance.PlayerTeamList[0].IsBase);
        Assert.True(CharacterLoader.Instance.PlayerTeamList[1].IsLeaderPlayer);
        // One background and one energy regeneration, at the weapon's speed, after the change.
        Assert.Equal(1, GameObject.FindWithTag("BGRoot").transform.childCount);
        float energy = FightSceneManager.Instance.CurrentEnergy;
        Engine.Run(1f);
        // Over one second, energy rises by the weapon's MpRecoverSpeed, compared to three
        // decimals.
        Assert.Equal(energy + StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId].MpRecoverSpeed, FightSceneManager.Instance.CurrentEnergy, 3);

        // The view is fetched again after the stage change rather than reusing the earlier
        // reference.
        view = UI("FightViewTest").GetComponent<FightViewTest>();
        view.timeScaleSlider.value = 2f;
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal("TimeMachine: x2.0", view.timeScaleText.text);
        // Down arrow lowers the scale by 0.2, from 2.0 to 1.8.
        Input.PressKey(KeyCode.DownArrow);
        Engine.Step();
        Assert.Equal(1.8f, Time.timeScale, 3);
    }

    [Fact]
    public void TheTestScreensButtonsKillToggleAndShowTheOutcome()
    {
        FightViewTest view = StartTestScene();
        CharacterLoader loader = CharacterLoader.Instance;
        Assert.Equal(0f, GameObject.FindWithTag("UIRoot").GetComponent<CanvasScaler>().matchWidthOrHeight);
        Engine.Run(1.5f);
        Assert.Equal(2, Units(loader.OpponentTeamList).Count);

        // The button kills the wave at once, leaving only the base.
        Click("FightViewTest/Button_killOpponent");
        Assert.True(loader.OpponentTeamList.Single().IsBase);

        // The player button kills every teammate and spares the leader and the base.
        Engine.Run(10f);
        List<Character> teammates = Units(loader.PlayerTeamList);
        Assert.True(teammates.Count > 1);
        Click("FightViewTest/Button_killPlayer");
        Assert.All(teammates, c => Assert.True(c.IsDead));
        Assert.Equal(2, loader.PlayerTeamList.Count);
        Assert.False(loader.PlayerTeamList[0].IsDead);
        Assert.False(loader.PlayerTeamList[1].IsDead);

        // The first click hides the ground sliders and the second shows them again.
        Click("FightViewTest/Button_showLine");
        Assert.All(view.groundSliders, s => Assert.False(s.gameObject.activeSelf));
        Click("FightViewTest/Button_showLine");
        Assert.All(view.groundSliders, s => Assert.True(s.gameObject.activeSelf));

        Click("FightViewTest/Button_showLog");
        Assert.True(FightSceneManager.Instance.ShowDebugLog);
        Assert.True(FightSceneManager.Instance.MainPlayer.transform.Find("Canvas/DebugLog").gameObject.activeSelf);

        Kill(loader.OpponentTeamList[0]);
        Engine.Run(2f);
        // Killing the enemy base puts the win text in the test view's notification.
        Assert.Equal("你赢了", view.notificaitonContent.text);
    }

    [Fact]
    public void AStageWinGivesItsAwardAndMovesTheProgressOnlyForTheNextStage()
    {
        CharacterLoader loader = StartBattle();
        int gold = StrategyGameData.Instance.profile.Gold;
        Kill(loader.OpponentTeamList[0]);
        Engine.Run(2f);
        Assert.True(UI("WinView").gameObject.activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        // A win of stage 1001 gives 200 gold and sets the main mission progress to 1.
        Assert.Equal(gold + 200, StrategyGameData.Instance.profile.Gold);
        Assert.Equal(1, StrategyGameData.Instance.profile.MainMissionProgress);

        Click("WinView/ButtonConfirm");
        Engine.Run(0.5f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);

        // Stage 1001 again: the award again, but it is no longer the next stage.
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
        Engine.Run(0.5f);
        Kill(CharacterLoader.Instance.OpponentTeamList[0]);
        Engine.Run(2f);
        Assert.True(UI("WinView").gameObject.activeInHierarchy);

        // Reset and Boot reload the saved profile, showing both awards were stored (gold + 400)
        // while the progress stayed at 1.
        Engine.Reset();
        Boot();
        Assert.Equal(gold + 400, StrategyGameData.Instance.profile.Gold);
        Assert.Equal(1, StrategyGameData.Instance.profile.MainMissionProgress);
    }

    [Fact]
    public void AnEndlessKillsDropReachesTheProfileAndAFailShowsTheRunsTotals()
    {
        mode = GameMode.Endless;
        CharacterLoader loader = StartBattle();
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        int gold = profile.Gold, diamond = profile.Diamond;
        Engine.Run(0.5f);
        Character grunt = Units(loader.OpponentTeamList)[0];
        // A drop chance of 1 makes the kill drop something.
        grunt.NPCData.dropChance = 1f;

        Kill(grunt);
        // A ground drop hops to where it lands and flies to its counter from there.
        GameObject item = null;
        for (int i = 0; i < 200 && item == null; i++)
        {
            Engine.Step();
            // The drop is either a gold or a diamond clone.
            item = GameObject.Find("Gold(Clone)") ?? GameObject.Find("zuanshi(Clone)");
        }
        // After 0.6 s the hop has landed; the next loop steps until the item starts to move.
        Engine.Run(0.6f);
        Vector3 landed = item.transform.position;
        for (int i = 0; i < 100 && item.transform.position == landed; i++)
        {
            Engine.Step();
        }
        Transform counter = item.name == "Gold(Clone)" ? DropPackManager.Instance.UI_gold : DropPackManager.Instance.UI_diamond;
        // The first step of the flight covers 15% of the way from the landing point to the
        // counter.
        Assert.True(Vector3.Lerp(landed, counter.position, 0.15f) == item.transform.position);
        Engine.Run(1f);
        Engine.Run(6f);

        DropPackManager drops = DropPackManager.Instance;
        Assert.True(drops.TotalGold + drops.TotalDiamond > 0);
        Assert.Equal(gold + drops.TotalGold, profile.Gold);
        Assert.Equal(diamond + drops.TotalDiamond, profile.Diamond);
        Assert.Equal(drops.TotalGold.ToString(), UI("FightView/endless/box_gold/Text").GetComponent<Text>().text);
        // Back in the pool, or already out of it again as a new enemy.
        Assert.True(grunt.isPooled || !grunt.IsDead);

        // The hero's death ends the endless run and opens the stats view with the run's totals.
        Kill(FightSceneManager.Instance.MainPlayer);
        Engine.Run(2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(drops.TotalDiamond.ToString(), UI("StatsView/diamond").GetComponent<Text>().text);
        Assert.Equal("Kills:   " + FightSceneManager.Instance.EndlessKillCount, UI("StatsView/killEnemyCount").GetComponent<Text>().text);
        Assert.True(FightSceneManager.Instance.EndlessKillCount >= 1);
        Click("StatsView/ButtonConfirm");
        Engine.Run(0.5f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnEndlessEnemyPastTheRightEndComesBackAndOneAtTheLeftWallIsPooled()
    {
        mode = GameMode.Endless;
        CharacterLoader loader = StartBattle();
        Engine.Run(1.5f);
        Character thrown = Units(loader.OpponentTeamList)[0];

        // Past the right end at x 10.2, the enemy is pooled on the next step and comes back 1.1 s
        // later with the same id between x 10 and 10.5.
        thrown.transform.position = new Vector3(10.2f, thrown.transform.position.y, 0);
        Engine.Step();
        Assert.True(thrown.isPooled);
        Engine.Run(1.1f);
        Character back = Units(loader.OpponentTeamList).Last();
        Assert.Equal(thrown.CharacterData.Id, back.CharacterData.Id);
        Assert.InRange(back.transform.position.x, 10f, 10.5f);

        // At the left wall, x −10.2, the enemy is pooled on the next step.
        back.transform.position = new Vector3(-10.2f, back.transform.position.y, 0);
        Engine.Step();
        Assert.True(back.isPooled);
    }
}
