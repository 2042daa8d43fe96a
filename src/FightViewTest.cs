/*
 * Provides an in-fight debug panel whose controls are assigned as public fields: a time scale
 * slider, a stage jump field, kill buttons, a log toggle and a set of sliders placed on the spawn
 * points. Every frame, Update shows the current energy and advances the sliders in a repeating,
 * offset wave. Win and fail events restart the notification tweens with id "1" and set the
 * message; three seconds later they restart them with id "2". FightTestContext opens this view
 * through the UI type registered as "FightViewTest".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

public class FightTestContext : BaseContext
{
    public FightTestContext() : base(Singleton<UIManager>.Instance.GetUIType("FightViewTest"))
    {

    }
}

public class FightViewTest : BaseView
{
    public Slider timeScaleSlider;
    public Text timeScaleText;
    public InputField stageIdInputField;
    public Text stageIdText;

    public Button killPlayerButton;
    public Button KILLOpponentButton;
    public Text mpText;
    public Text zhujuexuli;

    /// <summary>
    /// Looked up in InitOnce from the profile's weapon id.
    /// </summary>
    private WeaponData weaponData;

    /// <summary>
    /// Needs at least seven entries: InitOnce places 0 to 3 on ground spawn points and 4 to 6 on
    /// sky spawn points, while SliderChange and ToggleLine go over every entry.
    /// </summary>
    public Slider[] groundSliders;

    public Button showLine;

    public Transform notification;
    public Text notificaitonContent;
    /// <summary>
    /// Notification tweens restarted by id: "1" when a win or fail fires, "2" three seconds later
    /// in WaitDOTween.
    /// </summary>
    public DOTweenAnimation[] dota;

    public Button showLog;

    /// <summary>
    /// Phase of the slider wave, kept in [0, 1) and advanced by SliderChange each frame.
    /// </summary>
    private float value;
    /// <summary>
    /// Scratch value reused for each slider inside SliderChange.
    /// </summary>
    private float sliderValue;

    /// <summary>
    /// Only win and fail are subscribed here; OnDisable removes the same two handlers.
    /// </summary>
    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_FAIL, OnGameFail);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_WIN, OnGameWin);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GAME_FAIL, OnGameFail);
    }

    private void Update()
    {
        zhujuexuli.text = (int)FightSceneManager.Instance.CurrentEnergy + "";
        SliderChange();
    }

    /// <summary>
    /// Each win or fail starts its own copy, so two events less than three seconds apart each
    /// restart the tweens with "2" on their own timer.
    /// </summary>
    private IEnumerator WaitDOTween()
    {
        yield return Yielders.GetWaitForSeconds(3f);

        for (int i = 0; i < dota.Length; i++)
        {
            dota[i].DORestartById("2");
        }
    }

    public override void InitOnce()
    {
        {
            // The dictionary indexer throws KeyNotFoundException when the profile's WeaponId has
            // no entry.
            weaponData = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId];
        }

        // Requires at least four ground and three sky spawn positions in CharacterLoader.
        groundSliders[0].transform.position = CharacterLoader.Instance.groundBornPosition[0];
        groundSliders[1].transform.position = CharacterLoader.Instance.groundBornPosition[1];
        groundSliders[2].transform.position = CharacterLoader.Instance.groundBornPosition[2];
        groundSliders[3].transform.position = CharacterLoader.Instance.groundBornPosition[3];
        groundSliders[4].transform.position = CharacterLoader.Instance.skyBornPosition[0];
        groundSliders[5].transform.position = CharacterLoader.Instance.skyBornPosition[1];
        groundSliders[6].transform.position = CharacterLoader.Instance.skyBornPosition[2];
        value = 0f;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void OnGameWin(object sender, EventArgs e)
    {
        for (int i = 0; i < dota.Length; i++)
        {
            dota[i].DORestartById("1");
        }
        StartCoroutine(WaitDOTween());
        notificaitonContent.text = "你赢了";
    }

    private void OnBaseAttack(object sender, EventArgs e)
    {
        for (int i = 0; i < dota.Length; i++)
        {
            dota[i].DORestartById("1");
        }
        StartCoroutine(WaitDOTween());
        notificaitonContent.text = "基地正在被攻击";
    }

    private void OnGameFail(object sender, EventArgs e)
    {
        for (int i = 0; i < dota.Length; i++)
        {
            dota[i].DORestartById("1");
        }
        StartCoroutine(WaitDOTween());
        notificaitonContent.text = "你败了";
    }

    /// <summary>
    /// The label reads Time.timeScale back after the call instead of the slider, so it shows the
    /// scale that is actually in effect, with one decimal; for example, 2 shows "x2.0".
    /// </summary>
    public void ChangeTimeScale()
    {
        TimeManager.Instance.SetTimeScale(timeScaleSlider.value);
        timeScaleText.text = "TimeMachine: x" + Time.timeScale.ToString("F1");
    }

    /// <summary>
    /// Only ids present in stageDataDictionary are applied, and currentStageId is set before
    /// InitForTest is called. An unknown id leaves the stage unchanged and overwrites the input
    /// with a fixed message.
    /// </summary>
    public void ChangeStageId()
    {
        if (StrategyGameData.Instance.stageDataConfig.stageDataDictionary.ContainsKey(stageIdInputField.text))
        {
            stageIdText.text = "跳关(当前: " + stageIdInputField.text + ")";
            StrategyGameData.Instance.currentStageId = stageIdInputField.text;
            FightSceneManager.Instance.InitForTest();
        }
        else
        {
            stageIdInputField.text = "不存在";
        }
    }

    /// <summary>
    /// The first slider's state decides: if it is active every slider is hidden, otherwise every
    /// slider is shown, so mixed states end up uniform.
    /// </summary>
    public void ToggleLine()
    {
        if (groundSliders[0].gameObject.activeSelf)
        {
            for (int i = 0; i < groundSliders.Length; i++)
            {
                groundSliders[i].gameObject.SetActive(false);
            }
        }
        else if (!groundSliders[0].gameObject.activeSelf)
        {
            for (int i = 0; i < groundSliders.Length; i++)
            {
                groundSliders[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Flips ShowDebugLog and sets the debug log objects of every AI_Mx100, AI_Mx107 and AI_Mx111
    /// on both teams, and of the main player, to the new value; other AI types are left alone. The
    /// main player's ai must be a PlayerAI, or the as-cast yields null and the call throws.
    /// </summary>
    public void ToggleLog()
    {
        if (FightSceneManager.Instance == null)
        {
            return;
        }

        if (FightSceneManager.Instance.ShowDebugLog)
        {
            FightSceneManager.Instance.ShowDebugLog = false;

            for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
            {
                AI ai = CharacterLoader.Instance.OpponentTeamList[i].ai;

                if (ai is AI_Mx100)
                {
                    (ai as AI_Mx100).debugLog.gameObject.SetActive(false);
                }

                if (ai is AI_Mx107)
                {
                    (ai as AI_Mx107).debugLog.gameObject.SetActive(false);
                }

                if (ai is AI_Mx111)
                {
                    (ai as AI_Mx111).debugLog.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < CharacterLoader.Instance.PlayerTeamList.Count; i++)
            {
                AI ai = CharacterLoader.Instance.PlayerTeamList[i].ai;

                if (ai is AI_Mx100)
                {
                    (ai as AI_Mx100).debugLog.gameObject.SetActive(false);
                }

                if (ai is AI_Mx107)
                {
                    (ai as AI_Mx107).debugLog.gameObject.SetActive(false);
                }

                if (ai is AI_Mx111)
                {
                    (ai as AI_Mx111).debugLog.gameObject.SetActive(false);
                }
            }

            (FightSceneManager.Instance.MainPlayer.ai as PlayerAI).debugLog.gameObject.SetActive(false);
        }
        else
        {
            FightSceneManager.Instance.ShowDebugLog = true;

            for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
            {
                AI ai = CharacterLoader.Instance.OpponentTeamList[i].ai;

                if (ai is AI_Mx100)
                {
                    (ai as AI_Mx100).debugLog.gameObject.SetActive(true);
                }

                if (ai is AI_Mx107)
                {
                    (ai as AI_Mx107).debugLog.gameObject.SetActive(true);
                }

                if (ai is AI_Mx111)
                {
                    (ai as AI_Mx111).debugLog.gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < CharacterLoader.Instance.PlayerTeamList.Count; i++)
            {
                AI ai = CharacterLoader.Instance.PlayerTeamList[i].ai;

                if (ai is AI_Mx100)
                {
                    (ai as AI_Mx100).debugLog.gameObject.SetActive(true);
                }

                if (ai is AI_Mx107)
                {
                    (ai as AI_Mx107).debugLog.gameObject.SetActive(true);
                }

                if (ai is AI_Mx111)
                {
                    (ai as AI_Mx111).debugLog.gameObject.SetActive(true);
                }
            }

            (FightSceneManager.Instance.MainPlayer.ai as PlayerAI).debugLog.gameObject.SetActive(true);
        }
    }

    private void SliderChange()
    {
        // At 0.005 per frame, the wave returns to the same phase every 200 frames.
        value += 0.005f;

        // 执行除法取余只为了将value控制在0-1之间
        value = value - (int)value;

        for (int i = 0; i < groundSliders.Length; i++)
        {
            // Each slider sits 0.1 ahead of the one before it; for example, with value 0.95 slider
            // 1 gets 1.05, which wraps to 0.05.
            sliderValue = value + i * 0.1f;
            // 执行除法取余只为了将sliderValue控制在0-1之间
            sliderValue = sliderValue - (int)sliderValue;
            groundSliders[i].value = sliderValue;
        }
    }

    public void KillAllPlayer()
    {
        FightSceneManager.Instance.KillAllPlayer();
    }

    public void KillAllOpponent()
    {
        FightSceneManager.Instance.KillAllOpponent();
    }

    /// <summary>
    /// Shows Application.targetFrameRate in the top-left corner; this is the configured target, not
    /// a measured frame rate.
    /// </summary>
    private void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 100), Application.targetFrameRate + "");
    }
}
