/*
 * Drives the home scene end to end through the game's own managers. Each test boots and loads the
 * home scene, then acts on it by invoking buttons, tapping carousel items, feeding mouse positions
 * and keys through Input, and stepping the engine. It then checks scene names, the view on top of
 * the ContextManager stack, PlayerPrefs keys and StrategyGameData. GuideDone writes the guide's
 * step keys before the boot, and the tests that tap the carousel or open the team selection call
 * it first. Views are looked up under the tagged UIRoot, and carousel items under
 * PlayerScroll(Clone).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class HomeTest : GameTest
{
    /// <summary>Boots and loads the home scene as the start does, then runs a few frames.</summary>
    private void EnterHome()
    {
        Boot();
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        // Boot returns one frame after SUCCESS, and LoadScreen only asks for the scene. The 0.2
        // seconds of frames give the scene time to become active and its views time to exist
        // before the asserts look for them.
        Engine.Run(0.2f);
    }

    /// <summary>A player who has been through the beginner guide (its steps are saved as done).</summary>
    private static void GuideDone()
    {
        // Each value 1 marks one step done. Every caller runs this before EnterHome. The guide
        // test shows the guide writing keys of this same set (11001, 12001, 12002, 17001) as its
        // steps finish.
        foreach (string id in new[] { "11001", "12001", "12002", "17001", "15001", "15002", "19001", "20001", "20002", "21001", "21002" }) PlayerPrefs.SetInt(id, 1);
    }

    private static CharacterSelectItem[] Items()
    {
        // GameObject.Find returns null when the scroll was never instantiated. A missing carousel
        // therefore fails here with a NullReferenceException rather than returning an empty array.
        return GameObject.Find("PlayerScroll(Clone)").GetComponentsInChildren<CharacterSelectItem>();
    }

    /// <summary>A press and release on the item's tap box, one frame apart.</summary>
    private static void Tap(CharacterSelectItem item)
    {
        // Aims one unit above the item's pivot in its local space, then converts that point to
        // screen pixels through the main camera.
        Vector3 screen = Camera.main.WorldToScreenPoint(item.transform.TransformPoint(new Vector3(0, 1, 0)));
        Input.SetMouse(screen, true);
        Engine.Step();
        Input.SetMouse(screen, false);
        Engine.Step();
    }

    private static GameObject View(string name)
    {
        Transform view = GameObject.FindWithTag("UIRoot").transform.Find(name);
        // Returns null both when the child is absent and when it exists but is inactive. A closed
        // view that stays in the hierarchy therefore counts as not shown.
        return view != null && view.gameObject.activeInHierarchy ? view.gameObject : null;
    }

    [Fact]
    public void BootReachesTheHomeSceneWithTheCarouselBuiltFromTheData()
    {
        EnterHome();

        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(SceneType.HOMESCENE, SMSceneManager.Instance.CurrentScene);
        Assert.NotNull(GameObject.Find("bg(Clone)"));
        Assert.NotNull(View("HomeSceneMainMenuView"));
        List<CharacterData> shown = StrategyGameData.Instance.characterDataConfig.characterDataList.Where(c => c.isMianViewDisplay).ToList();
        CharacterSelectItem[] items = Items();
        // Both id lists are sorted before comparing. The carousel must hold exactly one item per
        // row with isMianViewDisplay, in any order, with no extra items and no duplicates.
        Assert.Equal(shown.Select(c => c.Id).OrderBy(id => id), items.Select(i => i.CharacterId).OrderBy(id => id));
        foreach (CharacterSelectItem item in items)
        {
            Assert.Equal(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[item.CharacterId].Unlock, item.isUnlock);
        }
        // The data must hold at least one unlocked and one locked displayed character; the tap
        // tests pick a locked one with First, which would throw otherwise.
        Assert.Contains(items, i => i.isUnlock);
        Assert.Contains(items, i => !i.isUnlock);
    }

    [Fact]
    public void ATapOnALockedCharacterOpensTheUnlockScreen()
    {
        GuideDone();
        EnterHome();
        CharacterSelectItem locked = Items().First(i => !i.isUnlock);

        // One tap is not enough: after it and 0.6 seconds of frames the unlock screen must still
        // be closed, and only the second tap opens it for that character's id.
        Tap(locked);
        Engine.Run(0.6f);
        Assert.Null(View("UnlockPlayerView"));
        Tap(locked);

        Assert.NotNull(View("UnlockPlayerView"));
        Assert.Equal(locked.CharacterId, UnlockPlayerContext.ID);
        // The menu must report raycasts as stopped while a screen covers it; the main-menu test
        // checks the flag clears again on close.
        Assert.True(HomeSceneMainMenuView.Instance.isStopRaycast);
    }

    [Fact]
    public void TheSceneTransitionSetsCurrentSceneAndLastScene()
    {
        EnterHome();

        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
        // LoadScreen updates CurrentScene and LastScene at once, before any frame runs. The active
        // Unity scene only changes after the 0.2-second run.
        Assert.Equal(SceneType.FIGHTSCENE, SMSceneManager.Instance.CurrentScene);
        Assert.Equal(SceneType.HOMESCENE, SMSceneManager.Instance.LastScene);
        Engine.Run(0.2f);
        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);

        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        Assert.Equal(SceneType.HOMESCENE, SMSceneManager.Instance.CurrentScene);
        Assert.Equal(SceneType.FIGHTSCENE, SMSceneManager.Instance.LastScene);
        Engine.Run(0.2f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheGuideStartsFromItsDataAndRunsTheCarouselStep()
    {
        EnterHome();

        // No step keys were saved here, so the guide view is present. GuideStarts still reads
        // false before any click.
        Assert.NotNull(GuideView_.Instance);
        Assert.False(GuideManager.GuideStarts);
        GuideView_.Instance.OnPointerClick(new PointerEventData(null));
        Engine.Run(0.6f);

        Assert.True(PlayerPrefs.HasKey("11001"));
        Assert.True(PlayerPrefs.HasKey("12001"));
        // After the first guide steps, the carousel item whose world x is within 0.01 of 0 must be
        // the one instantiated from Mx107.
        CharacterSelectItem centred = Items().First(i => Mathf.Abs(i.transform.position.x) < 0.01f);
        Assert.Equal("Mx107(Clone)", centred.name);

        // No frame runs between these two clicks, so both guide steps must advance within the same
        // frame. MagicLabView ends on top, and the next two keys are written.
        GuideView_.Instance.OnPointerClick(new PointerEventData(null));
        GuideView_.Instance.OnPointerClick(new PointerEventData(null));
        Engine.Step();
        Assert.Equal("MagicLabView", ContextManager.Instance.PeekStackTopView());
        Assert.True(PlayerPrefs.HasKey("12002"));
        Assert.True(PlayerPrefs.HasKey("17001"));
    }

    [Fact]
    public void EachMainMenuButtonOpensItsScreenAndATapOnItsMaskClosesIt()
    {
        EnterHome();
        // Each row pairs a button under HomeSceneMainMenuView with the view it must push. The loop
        // opens and closes them in turn. A view that fails to close would leave the next row's
        // stack-top assert reading the wrong view.
        string[,] buttons = { { "Fight", "FightCharacterSelectView" }, { "Sign", "SignView" }, { "UpgradeCore", "UpgradeCoreView" }, { "AdsReward", "AdsRewardView" }, { "MagicLab", "MagicLabView" }, { "PlayerInformation", "PlayerInformationView" } };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            GameObject.Find("UIRoot/HomeSceneMainMenuView/" + buttons[i, 0]).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Engine.Step();
            Assert.NotNull(View(buttons[i, 1]));
            Assert.Equal(buttons[i, 1], ContextManager.Instance.PeekStackTopView());
            Assert.True(HomeSceneMainMenuView.Instance.isStopRaycast);

            // Clicking the view's UIMask must pop it, return HomeSceneMainMenuView to the top and
            // clear isStopRaycast before the next row starts.
            View(buttons[i, 1]).GetComponent<UIMask>().OnPointerClick(new PointerEventData(null));
            Engine.Step();
            Assert.Equal("HomeSceneMainMenuView", ContextManager.Instance.PeekStackTopView());
            Assert.False(HomeSceneMainMenuView.Instance.isStopRaycast);
        }
    }

    [Fact]
    public void TheRateUsPromptOpensOnTheHomeScreenOnceTheLaunchCountReachesIt()
    {
        // With 14 stored under KEY_ALLOW_RATE_US before the boot, the framework must allow the
        // prompt. Entering home must then push RateUsView on top without any input.
        PlayerPrefs.SetInt(ZendaRaFramework.KEY_ALLOW_RATE_US, 14);
        EnterHome();

        Assert.True(ZendaRaFramework.Instance.AllowRateUsPopup);
        Assert.NotNull(View("RateUsView"));
        Assert.Equal("RateUsView", ContextManager.Instance.PeekStackTopView());
    }

    private static CharacterSelectItem Centred()
    {
        // First throws when no item sits within 0.01 of x 0, for example while the carousel is
        // still moving, so callers wait before using this.
        return Items().First(i => Mathf.Abs(i.transform.position.x) < 0.01f);
    }

    private static void Swipe()
    {
        // The drag goes 140 pixels to the right, x 900 to 1040 at y 400. It is held over two
        // frames and released, then 0.6 seconds pass so an item can settle at x 0.
        Input.SetMouse(new Vector3(900, 400, 0), true);
        Engine.Step();
        Input.SetMouse(new Vector3(1040, 400, 0), true);
        Engine.Step();
        Input.SetMouse(new Vector3(1040, 400, 0), false);
        Engine.Run(0.6f);
    }

    [Fact]
    public void ASwipeScrollsTheCarouselUnlessAScreenIsOpen()
    {
        GuideDone();
        EnterHome();
        CharacterSelectItem first = Centred();

        // The button is invoked without a frame, so Swipe's first Step is the frame in which the
        // Sign screen opens. The drag that follows must still leave the same item centred.
        GameObject.Find("UIRoot/HomeSceneMainMenuView/Sign").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Swipe();
        Assert.Same(first, Centred());

        // Popping the Sign screen straight from the stack, not through its mask, must be enough
        // for the next swipe to move the carousel.
        ContextManager.Instance.Pop();
        Swipe();
        Assert.NotSame(first, Centred());
    }

    [Fact]
    public void EscapeOpensTheQuitDialog()
    {
        EnterHome();

        // The key goes through the test Input, and one frame must be enough to push the quit
        // dialog.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();

        Assert.NotNull(View("QuitGameView"));
        Assert.Equal("QuitGameView", ContextManager.Instance.PeekStackTopView());
    }

    [Fact]
    public void FailViewsRefightGoesToTheFightSceneAndItsOtherButtonsComeHomeWithTheirMode()
    {
        EnterHome();
        // Each row pairs a FailView button path with the scene it must end in. Modes holds the
        // enterHomeSceneMode expected after each button. Its first entry is the value read before
        // the loop, so Refight must leave the mode unchanged.
        string[,] buttons = { { "ButtonRefight", "FightScene" }, { "FailViewBG/ButtonUpgrade", "HomeScene" }, { "ButtonQuit", "HomeScene" }, { "FailViewBG/ButtonSwitchPlayer", "HomeScene" } };
        EnterHomeSceneMode[] modes = { HomeSceneManager.enterHomeSceneMode, EnterHomeSceneMode.HomeView_Character, EnterHomeSceneMode.HomeView_Map, EnterHomeSceneMode.HomeView };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            // Each round loads FightScene afresh and pushes FailContext by hand instead of losing
            // a battle.
            SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
            Engine.Run(0.2f);
            Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
            ContextManager.Instance.Push(new FailContext());
            View("FailView").transform.Find(buttons[i, 0]).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Engine.Run(0.2f);

            Assert.Equal(buttons[i, 1], SceneManager.GetActiveScene().name);
            Assert.Equal(modes[i], HomeSceneManager.enterHomeSceneMode);
            // Every button must also leave Time.timeScale at 1.
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void FightOpensTheTeamSelectionWhoseStartPlaysTheNextStageWithTheChosenTeam()
    {
        GuideDone();
        // Stores 2 as the current slot id, the same value a gold purchase of slot 2 writes in the
        // slot test. This test therefore starts with that slot open.
        PlayerPrefs.SetInt("CurrentCombatCharacterSlotId", 2);
        EnterHome();
        // Clears the stage so that Start must choose it; the assert after the start expects
        // "1001".
        StrategyGameData.Instance.currentStageId = null;

        Click("HomeSceneMainMenuView/Fight");
        string v = "FightCharacterSelectView/";
        // Only rows "110" and "111" may appear as candidates, compared by object name after
        // sorting.
        Assert.Equal(new[] { "110", "111" }, GameObject.Find("UIRoot/" + v + "box_player").GetComponentsInChildren<FightCharacterSelectItem>().Select(i => i.name).OrderBy(id => id));
        Click(v + "box_player/111/button_player");
        // While "111" is locked a tap leaves it Locked. The row is then unlocked in memory, and
        // the view is closed and reopened before the next tap.
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked, GameObject.Find("UIRoot/" + v + "box_player/111").GetComponent<FightCharacterSelectItem>().Status);
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary["111"].Unlock = true;
        View("FightCharacterSelectView").GetComponent<UIMask>().OnPointerClick(new PointerEventData(null));
        Engine.Step();
        Click("HomeSceneMainMenuView/Fight");
        Click(v + "box_player/111/button_player");
        // After this tap the fight's skill bar checked below must list 10000 and 10002, not 10001.
        Click(v + "box_skill/10001/button_player");
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected, GameObject.Find("UIRoot/" + v + "box_player/111").GetComponent<FightCharacterSelectItem>().Status);
        Click(v + "Start");
        Engine.Run(0.2f);

        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
        Assert.Equal(GameMode.Stage, StrategyGameData.Instance.currentGameMode);
        Assert.Equal("1001", StrategyGameData.Instance.currentStageId);
        // The chosen team must be saved in PlayerPrefs under FightCandidateConfigKey as this exact
        // string array.
        Assert.Equal(new[] { "110", "111" }, PlayerPrefsX.GetStringArray(KeyCenter.FightCandidateConfigKey));
        Assert.True(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["111"].InTeam);
        Assert.Equal(new[] { "10000", "10002" }, GameObject.Find("UIRoot/FightView/box_skill/box").GetComponentsInChildren<CombatSkillItem>().Select(i => i.GetSkillId()).OrderBy(id => id));
        Engine.Run(7.5f);
        // After 7.5 seconds every spawned unit other than the base and the leader must come from
        // the two chosen characters. Distinct allows several units per character.
        Assert.Equal(new[] { "110", "111" }, CharacterLoader.Instance.PlayerTeamList.Where(c => !c.IsBase && !c.IsLeaderPlayer).Select(c => c.CharacterData.Id).Distinct().OrderBy(id => id));
    }

    [Fact]
    public void EndlessStartsAnEndlessBattle()
    {
        GuideDone();
        EnterHome();

        // Endless reuses FightCharacterSelectView. Its Start with the default team must switch the
        // mode and put EndlessBG under BGRoot.
        Click("HomeSceneMainMenuView/Endless");
        Click("FightCharacterSelectView/Start");
        Engine.Run(0.2f);

        Assert.Equal(GameMode.Endless, StrategyGameData.Instance.currentGameMode);
        Assert.NotNull(GameObject.Find("BGRoot/EndlessBG(Clone)"));
    }

    [Fact]
    public void TheNextLockedSlotIsBoughtWithGoldOrRefusedWithTooLittle()
    {
        GuideDone();
        EnterHome();
        Click("HomeSceneMainMenuView/Fight");

        Click("FightCharacterSelectView/box_slot/2");
        Assert.NotNull(View("BuySlotView"));
        Click("BuySlotView/ButtonCoin");
        // In a fresh data folder, buying slot 2 must cost exactly the starting gold, leaving 0. It
        // must also store 2 as the current slot and hide that slot's lock.
        Assert.Equal(0, StrategyGameData.Instance.profile.Gold);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCombatCharacterSlotId"));
        Assert.Equal("FightCharacterSelectView", ContextManager.Instance.PeekStackTopView());
        Assert.False(GameObject.Find("UIRoot/FightCharacterSelectView/box_slot/2").transform.Find("lock").gameObject.activeSelf);

        Click("FightCharacterSelectView/box_slot/3");
        Click("BuySlotView/ButtonCoin");
        // With 0 gold, slot 3 must be refused. The common tip opens with key "14", which the UI
        // test shows as the not-enough-gold text, and the slot id stays 2.
        Assert.Equal("CommonTipView", ContextManager.Instance.PeekStackTopView());
        Assert.Equal("14", CommonTipContext.Instance.textKey);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCombatCharacterSlotId"));
    }
}
