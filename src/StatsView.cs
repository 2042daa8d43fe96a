/*
 * Localizes the labels and wires the confirm button once. Each entry pauses time and shows the
 * totals from DropPackManager and FightSceneManager. Confirm loads the home scene in HomeView mode
 * and unpauses.
 */
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 结算面板: pauses the endless battle and shows the gold, diamonds and kills of the run, which the
/// pickups have already put into the profile.
/// </summary>
public class StatsView : BaseView
{
    private Text goldText;
    private Text diamondText;
    private Text killText;
    private Text confirmText;

    private Button buttonConfirm;

    public override void InitOnce()
    {
        base.InitOnce();
        goldText = transform.Find("gold").GetComponent<Text>();
        diamondText = transform.Find("diamond").GetComponent<Text>();
        killText = transform.Find("killEnemyCount").GetComponent<Text>();
        confirmText = transform.Find("ButtonConfirm/Text").GetComponent<Text>();

        buttonConfirm = transform.Find("ButtonConfirm").GetComponent<Button>();
        buttonConfirm.onClick.AddListener(OnClickButtonConfirm);

        confirmText.text = LTLocalization.GetText("1018");
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // The only matching UnPause(true) in this view is in OnClickButtonConfirm.
        TimeManager.Instance.Pause(true);

        // Appending "" turns the total into text; the totals are only displayed here and are not
        // added to the profile.
        goldText.text = DropPackManager.Instance.GetTotalGold() + "";
        diamondText.text = DropPackManager.Instance.GetTotalDiamond() + "";
        killText.text = LTLocalization.GetText("16") + ":   " + FightSceneManager.Instance.EndlessKillCount;
    }

    private void OnClickButtonConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        // This returns to HomeView, while the win screen returns to HomeView_Map.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView;
        TimeManager.Instance.UnPause(true);
    }
}
