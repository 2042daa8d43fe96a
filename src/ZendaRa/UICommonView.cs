/*
 * Shows a shared confirm/cancel dialog whose text keys, layout and callbacks come from the
 * UiCommonViewContext singleton. InitOnce finds the child text and button components, copies the
 * callbacks and layout type, blanks the text keys that layout does not use and wires that layout's
 * buttons. OnEnter and OnResume then show either the single describe text or the
 * describe1/describe2 pair, plus the layout's buttons. Pausing or exiting destroys the dialog's
 * game object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
using ZendaRa;
namespace ZendaRa
{
    public class UiCommonView : BaseView
    {
        private Text describe;
        private Text describe1;
        private Text describe2;
        private Button confirmButton;
        private Button cancelButton;
        /// <summary>
        /// The t-prefixed buttons belong to the special two-button layout, while dCancelButton
        /// serves both one-button layouts.
        /// </summary>
        private Button tConfirmButton;
        private Button tCancelButton;
        private Button dCancelButton;
        /// <summary>
        /// Both callbacks are copied from the context inside InitOnce, so the context must hold
        /// them before that call; a null delegate throws when its button is clicked.
        /// </summary>
        public UnityAction confirmEvent;
        public UnityAction cancelEvent;
        UiLayoutType uType;
        public override void InitOnce()
        {
            base.InitOnce();
            // Paths are relative to this view's transform; if a child is missing, Find returns
            // null and the GetComponent call throws.
            describe = transform.Find("background/describe").GetComponent<Text>();
            describe1 = transform.Find("background/describe1").GetComponent<Text>();
            describe2 = transform.Find("background/describe2").GetComponent<Text>();
            confirmButton = transform.Find("background/confirm").GetComponent<Button>();
            cancelButton = transform.Find("background/cancel").GetComponent<Button>();
            tConfirmButton = transform.Find("background/tconfirm").GetComponent<Button>();
            tCancelButton = transform.Find("background/tcancel").GetComponent<Button>();
            dCancelButton = transform.Find("background/dcancel").GetComponent<Button>();
            confirmEvent = UiCommonViewContext.Instance.confirmEvent;
            cancelEvent = UiCommonViewContext.Instance.cancelEvent;
            uType = UiCommonViewContext.Instance.uType;
            // Only the chosen layout's listeners are added, and the text keys it ignores are
            // blanked in the context, which is what OnEnter later checks to pick the single or
            // two-line text.
            switch (uType)
            {

                case UiLayoutType.normal_twoBtn:
                    UiCommonViewContext.Instance.describe1 = string.Empty;
                    UiCommonViewContext.Instance.describe2 = string.Empty;
                    confirmButton.onClick.AddListener(confirmBtnCallBack);
                    cancelButton.onClick.AddListener(CancelBtnCallBack);
                    break;
                case UiLayoutType.special_twoBtn:
                    // Blanking describe makes OnEnter take the two-line branch for special
                    // layouts.
                    UiCommonViewContext.Instance.describe = string.Empty;
                    tConfirmButton.onClick.AddListener(confirmBtnCallBack);
                    tCancelButton.onClick.AddListener(CancelBtnCallBack);
                    break;
                case UiLayoutType.normal_oneBtn:
                    UiCommonViewContext.Instance.describe1 = string.Empty;
                    UiCommonViewContext.Instance.describe2 = string.Empty;
                    // One-button layouts only ever invoke the cancel callback.
                    dCancelButton.onClick.AddListener(CancelBtnCallBack);
                    break;
                case UiLayoutType.special_oneBtn:
                    UiCommonViewContext.Instance.describe = string.Empty;
                    dCancelButton.onClick.AddListener(CancelBtnCallBack);
                    break;
            }
        }
        private void confirmBtnCallBack()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            confirmEvent();
        }
        private void CancelBtnCallBack()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            cancelEvent();
        }
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
            // An empty describe key selects the two-line branch; for example, special_oneBtn
            // blanked describe in InitOnce, so describe1 and describe2 are shown instead.
            if (UiCommonViewContext.Instance.describe == string.Empty)
            {
                describe1.gameObject.SetActive(true);
                describe2.gameObject.SetActive(true);
                // describe1 goes through NewLine for line-break conversion, while describe2 is
                // localized without it.
                NewLine();
                describe2.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe2);
            }
            else
            {
                describe.gameObject.SetActive(true);
                describe.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe);
            }

            // Only the chosen layout's buttons are switched on here; the others are left in
            // whatever state they already have.
            switch (uType)
            {
                case UiLayoutType.normal_twoBtn:
                    confirmButton.gameObject.SetActive(true);
                    cancelButton.gameObject.SetActive(true);
                    break;
                case UiLayoutType.special_twoBtn:
                    tConfirmButton.gameObject.SetActive(true);
                    tCancelButton.gameObject.SetActive(true);
                    break;
                case UiLayoutType.normal_oneBtn:
                case UiLayoutType.special_oneBtn:
                    dCancelButton.gameObject.SetActive(true);
                    break;
            }
        }


        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            // Exiting removes the whole dialog object rather than just hiding it.
            Destroy(gameObject);
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
            // Pausing destroys the object the same way exiting does.
            Destroy(gameObject);

        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
            // InitOnce runs again to re-find the components and re-read the context's callbacks,
            // text keys and layout before the text and buttons are shown as in OnEnter.
            InitOnce();
            if (UiCommonViewContext.Instance.describe == string.Empty)
            {
                describe1.gameObject.SetActive(true);
                describe2.gameObject.SetActive(true);
                NewLine();
                describe2.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe2);
            }
            else
            {
                describe.gameObject.SetActive(true);
                describe.text = LTLocalization.GetText(UiCommonViewContext.Instance.describe);
            }

            switch (uType)
            {
                case UiLayoutType.normal_twoBtn:
                    confirmButton.gameObject.SetActive(true);
                    cancelButton.gameObject.SetActive(true);
                    break;
                case UiLayoutType.special_twoBtn:
                    tConfirmButton.gameObject.SetActive(true);
                    tCancelButton.gameObject.SetActive(true);
                    break;
                case UiLayoutType.normal_oneBtn:
                case UiLayoutType.special_oneBtn:
                    dCancelButton.gameObject.SetActive(true);
                    break;
            }
        }


        /// <summary>
        /// Localizes describe1 and turns each literal backslash-n pair into a real line break, so a
        /// localized text with a backslash followed by n between two words shows them on two lines.
        /// </summary>
        private void NewLine()
        {
            string text = LTLocalization.GetText(UiCommonViewContext.Instance.describe1);
            text = text.Replace("\\n", "\n");
            describe1.text = text;
        }
    }
}
