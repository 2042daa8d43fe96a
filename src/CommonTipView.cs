/*
 * Shows a reusable prompt panel whose buttons and text come from the shared CommonTipContext
 * singleton rather than from the context passed in. InitOnce finds the child widgets by hierarchy
 * path, wires the buttons and sets the two localized button labels. OnEnter reads the flags each
 * time the panel is shown, choosing between the confirm button and the ad button and looking up
 * the description by key. Confirm pushes follow-up screens according to those flags, while cancel
 * and the ad callback pop the panel off the ContextManager stack.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 公共tip界面
/// </summary>
public class CommonTipView : BaseView
{
    private Text descriptionText;
    private Text cancelText;
    private Text confirmText;

    private Button cancelBtn;
    private Button confirmBtn;
    private ButtonWatchAds watchAdsBtn;

    public override void InitOnce()
    {
        base.InitOnce();
        //获取节点
        descriptionText = transform.Find("bg/bg/decribe").GetComponent<Text>();
        // Paths are relative to this view's root, so a renamed prefab child makes Find return null
        // and the GetComponent call throw.
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelText = transform.Find("bg/Button_cancel/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_confirm/Text (1)").GetComponent<Text>();
        watchAdsBtn = transform.Find("bg/Button_ads").GetComponent<ButtonWatchAds>();
        //添加点击事件
        AddListener();

        // These labels are written only here, not in OnEnter, so they keep the language that was
        // active when the view was built.
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);

        // Exactly one of confirm and watch-ads is visible, and cancel stays shown in both cases.
        if (CommonTipContext.Instance.isWatchAds)
        {
            confirmBtn.gameObject.SetActive(false);
            watchAdsBtn.gameObject.SetActive(true);
        }
        else
        {
            confirmBtn.gameObject.SetActive(true);
            watchAdsBtn.gameObject.SetActive(false);
        }

        // Only EN and CN swap the description font; other languages keep whatever font the prefab
        // or an earlier call left on descriptionText.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.EN:
                descriptionText.font = Resources.Load<Font>("fonts/Berlin Sans FB Demi");
                break;
            case LanguageType.CN:
                descriptionText.font = Resources.Load<Font>("fonts/汉仪粗圆简");
                break;
            default:
                break;
        }
        //显示文本
        descriptionText.text = LTLocalization.GetText(CommonTipContext.Instance.textKey);

    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);

        // Coming back to this panel after a screen pushed over it is popped removes the tip as
        // well, so the user returns to whatever lay beneath it.
        ContextManager.Instance.Pop();
    }

    private void GetElements()
    {
    }

    private void AddListener()
    {

        confirmBtn.onClick.AddListener(OnClickConfirm);
        cancelBtn.onClick.AddListener(OnClickClose);
        // The ad button takes a label key plus a callback, and WatchAdsReturn closes the tip once
        // that callback runs.
        watchAdsBtn.Init("1018", WatchAdsReturn);
    }

    private void WatchAdsReturn()
    {
        ContextManager.Instance.Pop();
    }

    /// <summary>
    /// 确认按钮
    /// </summary>
    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        // The three checks are separate ifs, not else-if, so one click can push two screens. For
        // example, with isEndlessAccounts true and the other two flags false, it pushes
        // AcitivityContext and then StatsContext.
        if (CommonTipContext.Instance.isWatchAds == false && CommonTipContext.Instance.isBuyDiamond == false)
        {
            ContextManager.Instance.Push(new AcitivityContext());
        }
        if (CommonTipContext.Instance.isEndlessAccounts)
        {
            ContextManager.Instance.Push(new StatsContext());
        }
        if (CommonTipContext.Instance.isBuyDiamond)
        {
            ContextManager.Instance.Push(new BuyCoinContext());
        }
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        ContextManager.Instance.Pop();
    }
}
