/*
 * Tests that drive the strategy game through its screens and check the player profile, the
 * character data and the top of the view stack. Each test boots through EnterHome, then pushes
 * contexts onto ContextManager or clicks UI paths, and asserts on state read from the
 * StrategyGameData singleton. Tests also set that shared data directly, such as Profile.Gold or a
 * skill's Level, before they act. Saving is checked by calling Engine.Reset and then Boot, then
 * reading the values again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class UpgradeTest : GameTest
{
    /// <summary>
    /// Profile lives on the StrategyGameData singleton, so setting Gold or Diamond through it
    /// changes what the views display and what later asserts read.
    /// </summary>
    static StrategyGameProfile Profile { get { return StrategyGameData.Instance.profile; } }
    /// <summary>
    /// Indexes the dictionary directly, so an unknown id throws KeyNotFoundException instead of
    /// returning null.
    /// </summary>
    static CharacterData Character(string id) { return StrategyGameData.Instance.characterDataConfig.characterDataDictionary[id]; }
    static string TextAt(string path) { return UI(path).GetComponent<Text>().text; }
    /// <summary>
    /// Returns the name of the view on top of ContextManager's stack; asserts compare it with names
    /// such as "CommonTipView" or "MagicLabView".
    /// </summary>
    static string Top() { return Singleton<ContextManager>.Instance.PeekStackTopView(); }

    static CharacterSelectItem Item(string id)
    {
        // Single throws unless exactly one carousel item has this id, so a missing or duplicated
        // character fails the test here.
        return GameObject.Find("PlayerScroll(Clone)").GetComponentsInChildren<CharacterSelectItem>().Single(i => i.CharacterId == id);
    }

    /// <summary>Boots and enters the home scene, with the guide steps passed unless told otherwise.</summary>
    void EnterHome(params string[] guideDone)
    {
        Boot();
        foreach (GuideData step in StrategyGameData.Instance.guideDataConfig.guideDataList)
        {
            // With no arguments every guide step is marked done in PlayerPrefs, so no guide shows;
            // with arguments only the listed step IDs are marked, and the remaining steps still
            // run.
            if (guideDone.Length == 0 || guideDone.Contains(step.ID)) PlayerPrefs.SetInt(step.ID, 1);
        }
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        // Gives the scene load 0.2 of engine time before the caller reads the home menu.
        Engine.Run(0.2f);
    }

    /// <summary>Opens the unlock dialog as a tap on the centred locked character does.</summary>
    static void OpenUnlock(string id)
    {
        Singleton<ContextManager>.Instance.Push(new UnlockPlayerContext(Item(id)));
    }

    [Fact]
    public void UnlockingWithGoldPaysItsPriceShowsItUnlockedAndIsSaved()
    {
        EnterHome();
        Assert.Equal("1000", TextAt("HomeSceneMainMenuView/CoinDisplay/Text"));
        OpenUnlock("111");

        Click("UnlockPlayerView/ButtonCoin");

        Assert.Equal(1000 - Character("111").goldNeed, Profile.Gold);
        Assert.Equal(Profile.Gold.ToString(), TextAt("HomeSceneMainMenuView/CoinDisplay/Text"));
        Assert.Equal("HomeSceneMainMenuView", Top());
        Assert.True(Item("111").isUnlock);
        // Reset and Boot reload the game, so the next two asserts only pass if the unlock and the
        // spent gold were saved.
        Engine.Reset();
        Boot();
        Assert.True(Character("111").Unlock);
        Assert.Equal(1000 - Character("111").goldNeed, Profile.Gold);
    }

    [Fact]
    public void WithTooLittleGoldTip14ShowsAndAdCreditsWatchedOnTheDialogUnlockInstead()
    {
        EnterHome();
        // 100 gold is set below the unlock price, so the coin button shows tip 14 and leaves gold
        // and the lock unchanged.
        Profile.Gold = 100;
        OpenUnlock("111");

        Click("UnlockPlayerView/ButtonCoin");
        Assert.Equal("CommonTipView", Top());
        Assert.Equal("14", CommonTipContext.Instance.textKey);
        Assert.Equal(100, Profile.Gold);
        Assert.False(Character("111").Unlock);
        // Pops the tip so that the next clicks reach the unlock dialog underneath it.
        Singleton<ContextManager>.Instance.Pop();

        // Each click adds one watched ad; the "3/3" check means this loop runs three times for
        // character 111.
        for (int i = 0; i < Character("111").adsNeed; i++) Click("UnlockPlayerView/ButtonAdsProgress");
        Assert.Equal("3/3", TextAt("UnlockPlayerView/ButtonAdsProgress/Text"));
        Click("UnlockPlayerView/ButtonAds");
        Assert.True(Character("111").Unlock);
        // The ad unlock resets AdsCount to 0 and spends no gold.
        Assert.Equal(0, Profile.AdsCount);
        Assert.Equal(100, Profile.Gold);
    }

    [Fact]
    public void TheBaseAndWeaponUpgradesAreSavedAndTheBattleReadsThem()
    {
        EnterHome();
        Click("HomeSceneMainMenuView/UpgradeCore");
        Click("UpgradeCoreView/ButtonCoin");
        Assert.Equal("2", TextAt("UpgradeCoreView/Level"));
        Singleton<ContextManager>.Instance.Pop();
        Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
        Click("PlayerInformationView/Weapon/ButtonCoin");
        Assert.Equal("45", TextAt("PlayerInformationView/Weapon/Attack"));

        Engine.Reset();
        Boot();
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
        Engine.Run(0.2f);
        // The battle reads the saved upgrades after a full reset: character 998's base hp and
        // weapon 30002's attack.
        Assert.Equal(Character("998").growList[0].hp, CharacterLoader.Instance.PlayerTeamList[0].MaxBlood);
        Assert.Equal(StrategyGameData.Instance.weaponConfig.weaponDataDictionary["30002"].Attack, FightSceneManager.Instance.MainPlayer.AttackValue);
    }

    [Fact]
    public void AtFullLevelThePayButtonsAreDisabled()
    {
        EnterHome();
        Profile.Gold = 5000;
        PlayerScrollHelper carousel = GameObject.Find("PlayerScroll(Clone)").GetComponent<PlayerScrollHelper>();
        Singleton<ContextManager>.Instance.Push(new UpgradePlayerContext(Item("110"), carousel.TeamCosplay));
        // Each upgrade rebuilds the model; the next one goes on with the rebuilt one.
        for (int i = 0; i < Character("110").growList.Count; i++) Click("UpgradePlayerView/ButtonCoin");
        Assert.Equal(4, Character("110").Level);
        // Four upgrades cost 200, 400, 600 and 800, which totals 2000, so 3000 gold is left.
        Assert.Equal(5000 - 200 - 400 - 600 - 800, Profile.Gold);
        Assert.False(UI("UpgradePlayerView/ButtonCoin").GetComponent<Button>().enabled);
        Assert.False(UI("UpgradePlayerView/ButtonAds").GetComponent<Button>().enabled);
        Assert.Equal("MAX", TextAt("UpgradePlayerView/ButtonCoin/Describe"));
        Assert.Single(GameObject.Find("PlayerScroll(Clone)").GetComponentsInChildren<CharacterSelectItem>(), i => i.CharacterId == "110");
        Singleton<ContextManager>.Instance.Pop();
        // Steps the engine once so the pop finishes before the next context is pushed.
        Engine.Step();
        // The screen is built afresh for the next character.
        Singleton<ContextManager>.Instance.Push(new UpgradePlayerContext(Item("111"), carousel.TeamCosplay));
        Assert.True(UI("UpgradePlayerView/ButtonCoin").GetComponent<Button>().enabled);
        Singleton<ContextManager>.Instance.Pop();

        // A skill's levels end where SkillLevelData has no row for the next one.
        StrategyGameData.Instance.attackDataConfig.attackDataDictionary["10000"].Level = 8;
        Singleton<ContextManager>.Instance.Push(new MagicLabContext());
        Click("MagicLabView/Items/10000/ButtonCoin");
        Assert.Equal(9, StrategyGameData.Instance.attackDataConfig.attackDataDictionary["10000"].Level);
        // The skill upgrade from level 8 to 9 costs 1000 on top of the 2000 spent earlier, leaving
        // 2000.
        Assert.Equal(5000 - 2000 - 1000, Profile.Gold);
        Assert.False(UI("MagicLabView/Items/10000/ButtonCoin").GetComponent<Button>().enabled);
        Assert.True(UI("MagicLabView/Items/10001/ButtonCoin").GetComponent<Button>().enabled);
    }

    [Fact]
    public void TheGuideStepsOpenTheMagicLabPlayerInformationAndUpgradeScreens()
    {
        // Only these four guide steps are marked done, so the guide still runs and opens the magic
        // lab first.
        EnterHome("11001", "12001", "12002", "17001");
        Assert.Equal("MagicLabView", Top());
        foreach (string view in new[] { "PlayerInformationView", "UpgradePlayerView", "MagicLabView" })
        {
            // Each tap on the guide advances it one step; the loop expects the player information,
            // upgrade and magic lab screens in that order, and the fourth tap ends the guide.
            GuideView_.Instance.OnPointerClick(new PointerEventData(null));
            Engine.Step();
            Assert.Equal(view, Top());
        }
        GuideView_.Instance.OnPointerClick(new PointerEventData(null));
        Engine.Step();
        Assert.Null(GuideView_.Instance);

        // Closing the screens goes back down to the first magic lab, filled again.
        for (int i = 0; i < 3; i++)
        {
            // Tapping the top view's UIMask closes that view; three taps close the three screens
            // the guide opened.
            UI(Top()).GetComponent<UIMask>().OnPointerClick(new PointerEventData(null));
            Engine.Step();
        }
        Assert.Equal("MagicLabView", Top());
        Assert.Equal("200", TextAt("MagicLabView/Items/10000/ButtonCoin/Text"));
    }

    [Fact]
    public void TheHomeMenuShowsGoldAndDiamondsAndTheirTapsOpenTheActivityScreenAndTheShop()
    {
        EnterHome();
        Assert.Equal("50", TextAt("HomeSceneMainMenuView/DiamondDisplay/Text"));
        // The diamond label follows the change to Profile.Diamond without any click, so 50 minus
        // 20 shows as 30.
        Profile.Diamond -= 20;
        Assert.Equal("30", TextAt("HomeSceneMainMenuView/DiamondDisplay/Text"));

        Click("HomeSceneMainMenuView/CoinDisplay");
        Assert.Equal("AcitivityView", Top());
        Singleton<ContextManager>.Instance.Pop();
        Click("HomeSceneMainMenuView/DiamondDisplay");
        Assert.Equal("Shop", Top());
    }
}
