/*
 * FailContext binds the failure screen to the "FailView" UI type, and FailView builds that screen.
 * InitOnce finds the children, wires four buttons, plays the failure sound, picks a text or image
 * title by language and fills in the localized labels. Entering the view pauses the TimeManager.
 * Each of the four button handlers plays a click, requests a scene load and unpauses. Three of
 * them go to the home scene with a different static enterHomeSceneMode, and refight reloads the
 * fight scene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 失败面板上下文
/// </summary>
public class FailContext : BaseContext
{
    /// <summary>
    /// The name must match a UI type registered with UIManager, since the base context is built
    /// from that lookup.
    /// </summary>
    public FailContext() : base(Singleton<UIManager>.Instance.GetUIType("FailView"))
    {
    }
}

/// <summary>
/// 失败面板
/// </summary>
public class FailView : BaseView
{
    private Text titleText;
    private Text upgradePlayerText;
    private Text switchPlayerText;
    private Text refightText;
    private Text quitText;

    private Button buttonUpgradePlayer;
    private Button buttonSwitchPlayer;
    private Button buttonQuit;
    private Button buttonRefight;

    private GameObject titleImg;
    public override void InitOnce()
    {
        base.InitOnce();
        titleText = transform.Find("FailViewBG/box_title/title").GetComponent<Text>();
        titleImg = transform.Find("FailViewBG/box_title/Image").gameObject;
        upgradePlayerText = transform.Find("FailViewBG/ButtonUpgrade/Text").GetComponent<Text>();
        switchPlayerText = transform.Find("FailViewBG/ButtonSwitchPlayer/Text").GetComponent<Text>();
        // The refight and quit buttons sit directly under the view root, not under FailViewBG like
        // the upgrade and switch buttons.
        refightText = transform.Find("ButtonRefight/Text").GetComponent<Text>();
        quitText = transform.Find("ButtonQuit/Text").GetComponent<Text>();


        buttonUpgradePlayer = transform.Find("FailViewBG/ButtonUpgrade").GetComponent<Button>();
        buttonSwitchPlayer = transform.Find("FailViewBG/ButtonSwitchPlayer").GetComponent<Button>();
        buttonQuit = transform.Find("ButtonQuit").GetComponent<Button>();
        buttonRefight = transform.Find("ButtonRefight").GetComponent<Button>();

        buttonUpgradePlayer.onClick.AddListener(OnClickButtonUpgrade);
        buttonSwitchPlayer.onClick.AddListener(OnClickButtonSwitchPlayer);
        buttonQuit.onClick.AddListener(OnClickButtonQuit);
        buttonRefight.onClick.AddListener(OnClickButtonRefight);

        // The failure sound is played here in InitOnce, not in OnEnter.
        AudioManager.Instance.PlayTone("shibai");

        // CN falls through to default, so every language except EN gets the text title, while EN
        // shows the image and hides the text.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
            default:
                titleText.gameObject.SetActive(true);
                titleImg.SetActive(false);
                break;
            case LanguageType.EN:
                titleImg.SetActive(true);
                titleText.gameObject.SetActive(false);
                break;
        }
 
        titleText.text = LTLocalization.GetText("23");
        upgradePlayerText.text = LTLocalization.GetText("24");
        switchPlayerText.text = LTLocalization.GetText("25");
        refightText.text = LTLocalization.GetText("26");
        quitText.text = LTLocalization.GetText("1018");
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Each button handler below calls UnPause(true) to balance this pause.
        TimeManager.Instance.Pause(true);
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

    /// <summary>
    /// 升级按钮响应函数
    /// </summary>
    private void OnClickButtonUpgrade()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);

        // The home handlers differ only in this static value: HomeView_Character for upgrade,
        // HomeView for switch and HomeView_Map for quit.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Character;
        TimeManager.Instance.UnPause(true);

    }

    /// <summary>
    ///切换按钮响应函数
    /// </summary>
    private void OnClickButtonSwitchPlayer()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView;
        TimeManager.Instance.UnPause(true);
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    private void OnClickButtonQuit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        TimeManager.Instance.UnPause(true);
    }

    /// <summary>
    /// 再战一次
    /// </summary>
    private void OnClickButtonRefight()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        // Refight sets no enterHomeSceneMode because it loads the fight scene, not the home scene.
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);

        TimeManager.Instance.UnPause(true);
    }
}
