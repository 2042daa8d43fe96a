/*
 * Runs a quit-confirmation dialog. On first setup it finds the confirm and cancel buttons and
 * texts under "bg" and fills the texts from localization keys. Confirm ends the process and cancel
 * calls ContextManager.Instance.Pop(). The static Instance is set only while the GameObject is
 * enabled and is null otherwise. Entering the context shows the dialog, and exiting hides it.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Diagnostics;

public class QuitGameView : BaseView
{
    public static QuitGameView Instance;
    Button quitYes;
    Button quitNo;
    Text describe;
    Text quitYesText;
    Text quitNoText;
    private void OnEnable()
    {
        Instance = this;
    }
    private void OnDisable()
    {
        Instance = null;
    }
    public override void InitOnce()
    {
        base.InitOnce();

        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();
        describe.text = LTLocalization.GetText("17");
        quitYesText.text = LTLocalization.GetText("1018");
        quitNoText.text = LTLocalization.GetText("1019");

        quitYes.onClick.AddListener(() => 
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Kill ends the process at once, without the engine's normal quit sequence.
            Process.GetCurrentProcess().Kill();
        });
        quitNo.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();           
        });
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        gameObject.SetActive(true);
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The object is hidden rather than destroyed, so its found components and button listeners
        // are kept for the next entry.
        gameObject.SetActive(false);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
