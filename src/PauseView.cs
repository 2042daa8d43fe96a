/*
 * Shows the pause menu over the fight: entering pauses time, and leaving unpauses it and destroys
 * the menu object. The music and sound buttons flip AudioManager's flags and redraw their label
 * and icons. Close and Continue pop the context stack, and Exit acts according to the game mode.
 * InitOnce looks up the children first and only then attaches the click handlers that use them.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Opens the view registered under the UI type name "PauseView".
/// </summary>
public class PauseContext : BaseContext
{
    public PauseContext() : base(Singleton<UIManager>.Instance.GetUIType("PauseView"))
    {

    }
}

public class PauseView : BaseView
{
    Button music;
    Button sound;

    Button exit;
    Button close;
    Button Continue;

    Text musicText;
    Text soundText;
    Text quitGame;
    Text title;
    Text resume;

    #region View callback

    /// <summary>
    /// Init must run before Regist, because Regist adds listeners to the buttons Init finds; in the
    /// other order those fields would still be null.
    /// </summary>
    public override void InitOnce()
    {
        base.InitOnce();

        Init();
        Regist();
    }

    /// <summary>
    /// Time is paused before the base entry logic runs.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        TimeManager.Instance.Pause(true);
        base.OnEnter(context);
    }

    /// <summary>
    /// Unpauses after the base exit logic and then destroys this menu's GameObject, which Unity
    /// removes at the end of the frame.
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);

        TimeManager.Instance.UnPause(true);

        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    #endregion

    #region Event

    /// <summary>
    /// Flips the flag first so RefreshMusicButton draws the new state; the click tone plays after
    /// the change.
    /// </summary>
    private void OnClickMusic()
    {
        AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;

        RefreshMusicButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }

    /// <summary>
    /// Same order as the music toggle: flip the flag, redraw, then play the tone.
    /// </summary>
    private void OnClickSound()
    {
        AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;

        RefreshSoundButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }

    /// <summary>
    /// Close plays the click tone before popping, while Continue pops without it.
    /// </summary>
    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// In Endless mode, Exit only opens tip "1037" and the menu stays open. In a stage it
    /// loads the home scene on the map view and unpauses time. In any other mode it only plays the
    /// click sound.
    /// </summary>
    private void OnClickExit()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
        {
            Singleton<ContextManager>.Instance.Push(new CommonTipContext("1037", false, true, false));
            return;
        }

        if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
        {
            SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
            HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
            TimeManager.Instance.UnPause(true);
        }
    }

    private void OnClickContinue()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    #endregion

    #region Private Methods

    #region Init

    /// <summary>
    /// The exit button and its label sit under the path Button_suggestion. The two refresh calls
    /// set the toggle labels and icons from AudioManager's current flags before any click.
    /// </summary>
    private void Init()
    {
        music = transform.Find("box_2/Button_music").GetComponent<Button>();
        sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
        close = transform.Find("box_2/Button_close").GetComponent<Button>();
        exit = transform.Find("box_2/Button_suggestion").GetComponent<Button>();

        musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();
        soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();
        quitGame = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();
        title = transform.Find("box_2/titlebg/title").GetComponent<Text>();
        resume = transform.Find("box_2/Button_continue/Text").GetComponent<Text>();
        Continue = transform.Find("box_2/Button_continue").GetComponent<Button>();

        RefreshMusicButton();
        RefreshSoundButton();

        quitGame.text = LTLocalization.GetText("1023");
        title.text = LTLocalization.GetText("1025");
        resume.text = LTLocalization.GetText("1024");
    }

    /// <summary>
    /// Looks up both icons on each call and shows only one: musicOn with label 1001 when music is
    /// on, otherwise musicOff with label 1002.
    /// </summary>
    public void RefreshMusicButton()
    {
        if (AudioManager.Instance.MusicStatus)
        {
            musicText.text = LTLocalization.GetText("1001");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(false);
        }
        else
        {
            musicText.text = LTLocalization.GetText("1002");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Works like RefreshMusicButton for sound, using labels 1031 and 1032.
    /// </summary>
    public void RefreshSoundButton()
    {
        if (AudioManager.Instance.SoundStatus)
        {
            soundText.text = LTLocalization.GetText("1031");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(false);
        }
        else
        {
            soundText.text = LTLocalization.GetText("1032");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(true);
        }
    }

    private void Regist()
    {
        music.onClick.AddListener(OnClickMusic);
        sound.onClick.AddListener(OnClickSound);
        exit.onClick.AddListener(OnClickExit);

        close.onClick.AddListener(OnClickClose);
        Continue.onClick.AddListener(OnClickContinue);
    }

    #endregion

    #endregion
}
