/*
 * Runs a rating prompt. Confirm calls Utility.RateUs and cancel pops the context. A tick box
 * toggles ZendaRaFramework's AllowRateUsPopup flag. Exiting destroys the GameObject, so this
 * instance is never shown again.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

public class RateUsView : BaseView
{
    Button yes;
    Button no;
    Button tickCheck;
    public override void InitOnce()
    {
        yes = transform.Find("bg/confirm").GetComponent<Button>();
        no = transform.Find("bg/cancel").GetComponent<Button>();
        tickCheck = transform.Find("bg/checkTick").GetComponent<Button>();

        // Confirm leaves the dialog open; only cancel pops it.
        yes.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Utility.RateUs();
        });
        no.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();
        });
        tickCheck.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ZendaRaFramework.Instance.AllowRateUsPopup = !ZendaRaFramework.Instance.AllowRateUsPopup;
            // The check mark shows the opposite of the flag, so a tick means the popup is turned
            // off. For example, if the flag is true, a click sets it to false and shows "duihao".
            if (!ZendaRaFramework.Instance.AllowRateUsPopup)
                transform.Find("bg/checkTick/duihao").gameObject.SetActive(true);
            else
                transform.Find("bg/checkTick/duihao").gameObject.SetActive(false);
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
        // Unlike QuitGameView, exiting destroys the object, along with its listeners.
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
}
