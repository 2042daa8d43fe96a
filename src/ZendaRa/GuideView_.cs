using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The guide overlay of one step: its mask, hand and dialogue as the guide data asks. The step
    /// ends with a tap on the overlay, or with a click on the step's button when touchButton is set;
    /// then the step's NextID starts. It sits outside the context stack.
    /// </summary>
    public class GuideView_ : MonoBehaviour, IPointerClickHandler
    {
        public static GuideView_ Instance;

        private GuideData guideData;
        private Button guideButton;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            ReleaseButton();
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void Show(GuideData data)
        {
            ReleaseButton();
            guideData = data;
            transform.Find("Mask").gameObject.SetActive(data.haveAMask);
            transform.Find("Hand").gameObject.SetActive(data.haveAHand);
            transform.Find("Conversation").gameObject.SetActive(data.haveAConverstation);
            transform.Find("Conversation/Text").GetComponent<Text>().text = data.converstationContext;
            if (data.touchButton)
            {
                GameObject button = GameObject.Find(data.buttonPath);
                guideButton = button != null ? button.GetComponent<Button>() : null;
                if (guideButton != null)
                {
                    guideButton.onClick.AddListener(Next);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (guideData != null && !guideData.touchButton)
            {
                Next();
            }
        }

        private void Next()
        {
            ReleaseButton();
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent(guideData.NextID));
        }

        private void ReleaseButton()
        {
            if (guideButton != null)
            {
                guideButton.onClick.RemoveListener(Next);
                guideButton = null;
            }
        }
    }
}
