/*
 * Each entry writes AcitivityView.lastGold into the gold text as "+N"; the confirm button plays
 * the click tone and pops this view's context from ContextManager.
 */
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// The lottery's result: the gold the last spin gave.
/// </summary>
public class AcitivityConfirmView : BaseView
{
    private Text goldText;

    public override void InitOnce()
    {
        goldText = transform.Find("bg/gold").GetComponent<Text>();
        transform.Find("bg/Button_confirm").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();
        });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Read here on every entry, so a later spin's gold replaces the amount shown before.
        goldText.text = "+" + AcitivityView.lastGold;
    }
}
