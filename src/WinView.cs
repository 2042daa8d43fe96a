using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 胜利面板: pauses the battle, gives the stage's gold award and moves the main mission on.
/// </summary>
public class WinView : BaseView
{
    private Text titleText;
    private Text goldText;
    private Text confirmText;

    private Button buttonConfirm;

    public override void InitOnce()
    {
        base.InitOnce();
        titleText = transform.Find("title").GetComponent<Text>();
        goldText = transform.Find("gold").GetComponent<Text>();
        confirmText = transform.Find("ButtonConfirm/Text").GetComponent<Text>();

        buttonConfirm = transform.Find("ButtonConfirm").GetComponent<Button>();
        buttonConfirm.onClick.AddListener(OnClickButtonConfirm);

        titleText.text = LTLocalization.GetText("22");
        confirmText.text = LTLocalization.GetText("1018");
    }

    /// <summary>
    /// The progress counts the stages won in the chapter table's order, so only winning the next
    /// stage moves it on; the award is given on every win.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        TimeManager.Instance.Pause(true);

        StageData stageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[StrategyGameData.Instance.currentStageId];
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        profile.Gold += stageData.goldAward;
        goldText.text = "+" + stageData.goldAward;

        if (StrategyGameData.Instance.chapterConfig.stageIdList.IndexOf(stageData.id) == profile.MainMissionProgress)
        {
            profile.MainMissionProgress++;
        }
    }

    /// <summary>
    /// 确定按钮: back to the home map, as the fail screen's quit does.
    /// </summary>
    private void OnClickButtonConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        TimeManager.Instance.UnPause(true);
    }
}
