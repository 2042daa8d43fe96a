/*
 * Tests the screen stack and single screens in isolation. OpenUi boots, builds a tagged UIRoot
 * canvas by hand and initialises ContextManager and UIManager. Each test then pushes a context,
 * clicks buttons by path, and reads Text components and active states. GameClock measures scaled
 * time so that pausing can be checked. RecordingView logs each call ContextManager makes, so stack
 * order can be compared as one list. Several tests reset and boot again to check that sound
 * settings, sign-in claims and the rate-us choice come back from saved data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>Counts scaled game time in Update, as a unit's movement does.</summary>
public class GameClock : MonoBehaviour
{
    /// <summary>
    /// Adds Time.deltaTime each Update, so it stays flat while timeScale is 0.
    /// </summary>
    public float elapsed;
    void Update() { elapsed += Time.deltaTime; }
}

/// <summary>Records the calls ContextManager makes on a view.</summary>
public class RecordingView : BaseView
{
    /// <summary>
    /// Set by the test right after AddComponent. Each override appends the object name and the
    /// call, so a null list would throw on the first call.
    /// </summary>
    public List<string> log;
    public override void InitOnce() { log.Add(name + ".InitOnce"); }
    public override void OnEnter(BaseContext context) { log.Add(name + ".OnEnter"); }
    public override void OnExit(BaseContext context) { log.Add(name + ".OnExit"); }
    public override void OnPause(BaseContext context) { log.Add(name + ".OnPause"); }
    public override void OnResume(BaseContext context) { log.Add(name + ".OnResume"); }
}

public class UiTest : GameTest
{
    /// <summary>
    /// The same object as ContextManager.Instance, as the stack test asserts.
    /// </summary>
    static ContextManager Stack { get { return Singleton<ContextManager>.Instance; } }

    /// <summary>Boots, adds the UIRoot canvas that every scene holds and starts the screen stack as the scene managers do.</summary>
    void OpenUi()
    {
        Boot();
        GameObject canvas = new GameObject("UIRoot");
        // Views are located through FindWithTag("UIRoot") here and in GameTest.UI, so the tag is
        // what makes this canvas the root.
        canvas.tag = "UIRoot";
        canvas.AddComponent<Canvas>();
        Stack.Init();
        Singleton<UIManager>.Instance.Init();
        Engine.Step();
    }

    static Transform View(string name) { return GameObject.FindWithTag("UIRoot").transform.Find(name); }
    /// <summary>
    /// GameObject.Find only returns active objects, so an inactive leaf or parent reads as not
    /// shown, just like an absent one.
    /// </summary>
    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
    /// <summary>
    /// Throws when the object is absent or inactive, since GameObject.Find then returns null.
    /// </summary>
    static string TextAt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    [Fact]
    public void PushAndPopCallTheViewsInStackOrder()
    {
        OpenUi();
        var log = new List<string>();
        var ui = Singleton<UIManager>.Instance;
        UIType a = new UIType("View/A"), b = new UIType("View/B");
        foreach (UIType t in new[] { a, b })
        {
            // t.Name yields "A" and "B", the names that the log and PeekStackTopView report.
            var go = new GameObject(t.Name);
            go.AddComponent<RecordingView>().log = log;
            // The pushes below use these ready-made objects, registered in UIManager's dictionary
            // under the two types.
            ui._UIDict[t] = go;
        }

        Stack.Push(new BaseContext(a));
        Stack.Push(new BaseContext(b));
        Assert.Equal("B", Stack.PeekStackTopView());
        Stack.Pop();
        Stack.Push(new BaseContext(b));
        Stack.Pop();
        Stack.Pop();
        Stack.Pop();
        Assert.Null(Stack.PeekStackTopView());
        // Expected trace: pushing A runs InitOnce and OnEnter. Pushing B pauses A and enters B for
        // the first time. Popping B exits it and resumes A. Pushing B again skips InitOnce.
        // Popping B again exits it and resumes A, and the next Pop exits A. The extra Pop on an
        // empty stack adds nothing.
        Assert.Equal(new[] { "A.InitOnce", "A.OnEnter", "A.OnPause", "B.InitOnce", "B.OnEnter", "B.OnExit", "A.OnResume",
            "A.OnPause", "B.OnEnter", "B.OnExit", "A.OnResume", "A.OnExit" }, log);
        Assert.Same(ContextManager.Instance, Stack);
    }

    [Fact]
    public void PauseStopsTimeAndTheSoundSettingsSurviveARestart()
    {
        OpenUi();
        GameClock clock = new GameObject("clock").AddComponent<GameClock>();
        AudioManager.Instance.PlayMusic("fightbg");
        // One second first gives the clock a non-zero reading to compare against.
        Engine.Run(1f);
        float before = clock.elapsed;

        Stack.Push(new PauseContext());
        Engine.Run(2f);
        Assert.Equal(0f, Time.timeScale);
        // Two seconds with PauseView up must leave the clock unchanged to 3 decimal places.
        Assert.Equal(before, clock.elapsed, 3);
        Assert.Equal("Pause", TextAt("UIRoot/PauseView/box_2/titlebg/title"));
        Assert.Equal("Music on", TextAt("UIRoot/PauseView/box_2/Button_music/Text"));

        Click("PauseView/box_2/Button_music");
        // Each button click plays UI_Click.
        Assert.Equal("UI_Click", AudioManager.Instance.LastTone);
        Click("PauseView/box_2/Button_sound");
        AudioManager.Instance.PlayTone("shibai");
        // With sound off, a tone played by name must not become LastTone.
        Assert.Equal("UI_Click", AudioManager.Instance.LastTone);
        Assert.Equal("Music off", TextAt("UIRoot/PauseView/box_2/Button_music/Text"));
        Assert.Equal("Sound off", TextAt("UIRoot/PauseView/box_2/Button_sound/Text"));
        Assert.True(Shown("UIRoot/PauseView/box_2/Button_music/musicOff"));
        Assert.False(Shown("UIRoot/PauseView/box_2/Button_sound/soundOn"));
        // Turning music off also stops the fightbg track started above.
        Assert.Null(AudioManager.Instance.CurrentMusic);

        Click("PauseView/box_2/Button_close");
        Engine.Run(1f);
        Assert.Equal(1f, Time.timeScale);
        // 0.9 rather than 1 leaves a margin for frame timing once time runs again.
        Assert.True(clock.elapsed > before + 0.9f);
        Assert.Null(View("PauseView"));

        Engine.Reset();
        OpenUi();
        Stack.Push(new PauseContext());
        // After the reset and new boot, both settings must still read off, and music requested now
        // must not start.
        Assert.Equal("Music off", TextAt("UIRoot/PauseView/box_2/Button_music/Text"));
        Assert.True(Shown("UIRoot/PauseView/box_2/Button_sound/soundOff"));
        AudioManager.Instance.PlayMusic("fightbg");
        Assert.Null(AudioManager.Instance.CurrentMusic);
        // Continue restores time and pops the only screen, leaving the stack empty.
        Click("PauseView/box_2/Button_continue");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Stack.PeekStackTopView());
    }

    [Fact]
    public void PauseExitInAStageGoesHomeAndInEndlessAsksFirst()
    {
        OpenUi();
        StrategyGameData.Instance.currentGameMode = GameMode.Endless;
        Stack.Push(new PauseContext());
        Click("PauseView/box_2/Button_suggestion");
        // In Endless the exit asks first: the tip opens over PauseView, and cancelling returns to
        // it with time still stopped.
        Assert.Equal("CommonTipView", Stack.PeekStackTopView());
        Assert.Equal("End the endless battle and collect the rewards?", TextAt("UIRoot/CommonTipView/bg/bg/decribe"));
        Click("CommonTipView/bg/Button_cancel");
        Assert.Equal("PauseView", Stack.PeekStackTopView());
        Assert.Equal(0f, Time.timeScale);

        StrategyGameData.Instance.currentGameMode = GameMode.Stage;
        Click("PauseView/box_2/Button_suggestion");
        // In a Stage the same button leaves at once: time runs again and home is requested in the
        // HomeView_Map mode.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(EnterHomeSceneMode.HomeView_Map, HomeSceneManager.enterHomeSceneMode);
        Assert.Equal(SceneType.HOMESCENE, SMSceneManager.Instance.CurrentScene);
    }

    [Fact]
    public void RateUsTickNoAndYes()
    {
        PlayerPrefs.SetInt(ZendaRaFramework.KEY_ALLOW_RATE_US, 14);
        OpenUi();
        Assert.True(ZendaRaFramework.Instance.AllowRateUsPopup);

        Stack.Push(new RateUsContext());
        // The tick toggles: the first click turns the prompt off and shows the check mark, and the
        // second turns it back on and hides the mark.
        Click("RateUsView/bg/checkTick");
        Assert.False(ZendaRaFramework.Instance.AllowRateUsPopup);
        Assert.True(Shown("UIRoot/RateUsView/bg/checkTick/duihao"));
        Click("RateUsView/bg/checkTick");
        Assert.True(ZendaRaFramework.Instance.AllowRateUsPopup);
        Assert.False(Shown("UIRoot/RateUsView/bg/checkTick/duihao"));
        Assert.Equal("No", TextAt("UIRoot/RateUsView/bg/cancel/Text"));
        Click("RateUsView/bg/cancel");
        Assert.Null(View("RateUsView"));

        Stack.Push(new RateUsContext());
        // Console output is captured only around the click and restored in finally, so a failing
        // click cannot leave later tests writing into this writer. The confirm must print an
        // OpenURL line for the store page with this app's identifier.
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Click("RateUsView/bg/confirm"); }
        finally { Console.SetOut(stdout); }
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + Application.identifier, log.ToString());

        // After Yes, a reboot must still find the prompt off, so the confirm stores the choice.
        Engine.Reset();
        Boot();
        Assert.False(ZendaRaFramework.Instance.AllowRateUsPopup);
    }

    [Fact]
    public void CommonTipShowsItsTextAndButtonsAndCloses()
    {
        OpenUi();
        Stack.Push(new CommonTipContext("14"));
        // Key "14" shows the gold text with a confirm button and no ads button.
        Assert.Equal("Not enough gold. Get more?", TextAt("UIRoot/CommonTipView/bg/bg/decribe"));
        Assert.True(Shown("UIRoot/CommonTipView/bg/Button_confirm"));
        Assert.False(Shown("UIRoot/CommonTipView/bg/Button_ads"));
        Click("CommonTipView/bg/Button_cancel");
        Assert.False(Shown("UIRoot/CommonTipView"));

        // Passing true swaps the confirm button for an ads button labelled Yes.
        Stack.Push(new CommonTipContext("20", true));
        Assert.False(Shown("UIRoot/CommonTipView/bg/Button_confirm"));
        Assert.True(Shown("UIRoot/CommonTipView/bg/Button_ads"));
        Assert.Equal("Yes", TextAt("UIRoot/CommonTipView/bg/Button_ads/Text"));
        Click("CommonTipView/bg/Button_cancel");
        // Cancelling this second tip empties the stack, so the first cancel popped its tip rather
        // than leaving it underneath.
        Assert.Null(Stack.PeekStackTopView());
    }

    [Fact]
    public void UiCommonViewShowsEachLayoutAndItsButtonsClose()
    {
        OpenUi();
        // Each case pairs a layout with the button to click and the text field it fills. The two
        // special layouts use the constructor that also takes "1037" and write to describe1.
        var cases = new[] {
            (UiLayoutType.normal_twoBtn, "confirm", "describe"), (UiLayoutType.special_twoBtn, "tconfirm", "describe1"),
            (UiLayoutType.normal_oneBtn, "dcancel", "describe"), (UiLayoutType.special_oneBtn, "dcancel", "describe1") };
        foreach (var (layout, button, text) in cases)
        {
            int confirmed = 0;
            // Both callbacks pop the stack themselves. Confirmed must be 1 only for confirm and
            // tconfirm, and dcancel must close without confirming.
            UnityEngine.Events.UnityAction close = () => Stack.Pop();
            if (text == "describe")
                Stack.Push(new UiCommonViewContext("17", () => { confirmed++; Stack.Pop(); }, close, layout));
            else
                Stack.Push(new UiCommonViewContext("17", "1037", () => { confirmed++; Stack.Pop(); }, close, layout));
            Assert.Equal("Quit the game?", TextAt("UIRoot/UiCommonView/background/" + text));
            Assert.True(Shown("UIRoot/UiCommonView/background/" + button));
            Click("UiCommonView/background/" + button);
            Assert.Equal(button.EndsWith("confirm") ? 1 : 0, confirmed);
            Assert.Null(View("UiCommonView"));
        }
    }

    [Fact]
    public void QuitGameNoClosesTheDialog()
    {
        OpenUi();
        Stack.Push(new QuitGameContext());
        Assert.Equal("Quit the game?", TextAt("UIRoot/QuitGameView/bg/Text"));
        // Instance points at the open view and must be null once cancel closes it.
        Assert.Same(View("QuitGameView").GetComponent<QuitGameView>(), QuitGameView.Instance);
        Click("QuitGameView/bg/cancel");
        Assert.False(Shown("UIRoot/QuitGameView"));
        Assert.Null(QuitGameView.Instance);
    }

    [Fact]
    public void TextsFollowTheCurrentLanguage()
    {
        OpenUi();
        try
        {
            // LanguageType is static and outlives the test, so the finally block sets English back
            // for the tests that follow.
            LTLocalization.LanguageType = LanguageType.CN;
            Assert.Equal("确定", LTLocalization.GetText("1018"));
            Stack.Push(new RateUsContext());
            Engine.Step();
            // A view pushed while CN is set must show its cancel text in that language after one
            // frame.
            Assert.Equal("取消", TextAt("UIRoot/RateUsView/bg/cancel/Text"));
            LTLocalization.LanguageType = LanguageType.EN;
            Assert.Equal("Yes", LTLocalization.GetText("1018"));
        }
        finally { LTLocalization.LanguageType = LanguageType.EN; }
    }

    [Fact]
    public void TheMaskClosesTheTopScreen()
    {
        OpenUi();
        Stack.Push(new QuitGameContext());
        var mask = new GameObject("mask").AddComponent<UIMask>();
        mask.transform.SetParent(View("QuitGameView"));
        mask.touchToClose = true;
        // A mask added by hand under the open view with touchToClose set must close the top
        // screen, even when given a null event.
        mask.OnPointerClick(null);
        Assert.Null(Stack.PeekStackTopView());
        Assert.False(Shown("UIRoot/QuitGameView"));
    }

    [Fact]
    public void AShopPurchaseDeclinedGivesNothingAndApprovedGivesItsDiamondsAndTheFirstPurchaseBonusOnce()
    {
        OpenUi();
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        int gold = profile.Gold, diamond = profile.Diamond;
        int rowDiamonds = StrategyGameData.Instance.rechargeDataConfig.rechargeDataList.Find(r => r.rechargeId == "diamond_1").diamondCount;
        FirstPurchaseData first = StrategyGameData.Instance.firstPurchaseDataConfig.firstPurchaseDataDictionary["first_purchase"];
        Stack.Push(new BuyCoinContext());
        Click("Shop/bg/items/diamond_1");
        // No approval precedes this click, so diamonds must not change. Each approval is made
        // right before the purchase it covers.
        Assert.Equal(diamond, profile.Diamond);

        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchaseForTest();
        Click("Shop/bg/items/diamond_1");
        // An approved diamond_1 adds that row's diamondCount.
        Assert.Equal(diamond + rowDiamonds, profile.Diamond);

        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchaseForTest();
        Click("Shop/bg/items/first_purchase");
        // The first purchase adds both its gold and its diamonds, then hides its shop item.
        Assert.Equal(gold + first.gold, profile.Gold);
        Assert.Equal(diamond + rowDiamonds + first.diamond, profile.Diamond);
        Assert.False(Shown("UIRoot/Shop/bg/items/first_purchase"));
        // With the item hidden, a second approved first_purchase is bought through PluginManager
        // and must not pay the gold again.
        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchaseForTest();
        PluginManager.Instance.BuyProduct("first_purchase");
        Assert.Equal(gold + first.gold, profile.Gold);
    }

    [Fact]
    public void ALotterySpinCostsItsPriceAndGivesGoldInTheDrawnRowsRangeAndTooFewDiamondsAreRefused()
    {
        OpenUi();
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        // Diamonds are set to exactly the value of global row "114", so one spin must leave 0.
        profile.Diamond = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["114"].value;
        int gold = profile.Gold;
        Stack.Push(new AcitivityContext());
        Click("AcitivityView/bg/Button_spin");
        Assert.Equal(0, profile.Diamond);
        Engine.Run(3.5f);
        Assert.Equal("AcitivityConfirmView", Stack.PeekStackTopView());
        // After 3.5 seconds the wheel's selectItemIndex indexes diamond2GoldDataList. The gold won
        // must fall within that row's min and max and show as "+" followed by the amount.
        int row = View("AcitivityView").GetComponentInChildren<ScrollPanel>().selectItemIndex;
        Diamond2GoldData drawn = StrategyGameData.Instance.diamond2GoldDataConfig.diamond2GoldDataList[row];
        int won = profile.Gold - gold;
        Assert.InRange(won, drawn.goldRandomMin, drawn.goldRandomMax);
        Assert.Equal("+" + won, TextAt("UIRoot/AcitivityConfirmView/bg/gold"));
        Click("AcitivityConfirmView/bg/Button_confirm");

        // With 0 diamonds the second spin must pay nothing and open the common tip.
        Click("AcitivityView/bg/Button_spin");
        Assert.Equal(gold + won, profile.Gold);
        Assert.Equal("CommonTipView", Stack.PeekStackTopView());
    }

    [Fact]
    public void TheSignInGivesTodaysRewardOnceADayAndItsClaimSurvivesARestart()
    {
        OpenUi();
        List<SignInData> days = StrategyGameData.Instance.signInDataList;
        int gold = StrategyGameData.Instance.profile.Gold, diamond = StrategyGameData.Instance.profile.Diamond;
        Stack.Push(new SignContext());
        Assert.Equal("Claim", TextAt("UIRoot/SignView/bg/Button_claim/Text"));
        Click("SignView/bg/Button_claim");
        // The second claim on the same day adds nothing, so gold rises by day one's goldCount only
        // once.
        Click("SignView/bg/Button_claim");
        Assert.Equal(gold + days[0].goldCount, StrategyGameData.Instance.profile.Gold);
        Assert.True(Shown("UIRoot/SignView/bg/days/day1/claimed"));
        Assert.Equal("Claimed today", TextAt("UIRoot/SignView/bg/Button_claim/Text"));

        Engine.Reset();
        OpenUi();
        Stack.Push(new SignContext());
        // After the restart the claim is still recorded, so this press gives nothing.
        Click("SignView/bg/Button_claim");
        Assert.Equal(gold + days[0].goldCount, StrategyGameData.Instance.profile.Gold);
        Assert.Equal("Claimed today", TextAt("UIRoot/SignView/bg/Button_claim/Text"));

        // Moving TimeStamp forward by 24 × 3600 = 86400 seconds makes the next claim day two's,
        // which pays that day's diamondCount.
        TimeManager.Instance.TimeStamp += 24 * 3600;
        Click("SignView/bg/Button_claim");
        Assert.Equal(diamond + days[1].diamondCount, StrategyGameData.Instance.profile.Diamond);
        Assert.True(Shown("UIRoot/SignView/bg/days/day2/claimed"));
    }

    [Fact]
    public void TheAdRewardPageShowsTheCreditsAndAWatchedAdAddsOne()
    {
        OpenUi();
        int ends = 0;
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.WATCHADS_END, (s, e) => ends++);
        Stack.Push(new AdsRewardContext());
        Engine.Step();
        // In a fresh data folder the credit count reads 0. One watch click must show 1, set
        // AdsCount to 1 and fire WATCHADS_END exactly once.
        Assert.Equal("0", TextAt("UIRoot/AdsRewardView/bg/count"));
        Click("AdsRewardView/bg/Button_watch");
        Assert.Equal("1", TextAt("UIRoot/AdsRewardView/bg/count"));
        Assert.Equal(1, StrategyGameData.Instance.profile.AdsCount);
        Assert.Equal(1, ends);
    }
}
