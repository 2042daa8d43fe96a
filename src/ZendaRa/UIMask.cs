/*
 * Builds a coloured Image that covers its parent and sits behind the parent's other children,
 * acting as a backdrop that can close the top context. Create sets up and places the mask. A click
 * on the mask pops ContextManager only when touchToClose was set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZendaRa;

namespace ZendaRa
{
    public class UIMask : MonoBehaviour, IPointerClickHandler
    {
        [HideInInspector]
        public bool touchToClose;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (touchToClose)
            {
                Singleton<ContextManager>.Instance.Pop();
            }
        }

        public static GameObject Create(Color color, Transform parent, bool touchClose)
        {
            GameObject maskGo = new GameObject();
            UIMask uiMask=maskGo.AddComponent<UIMask>();
            uiMask.touchToClose = touchClose;
            Image img = maskGo.AddComponent<Image>();
            maskGo.name = "mask";
            RectTransform rect = maskGo.GetComponent<RectTransform>();
            rect.SetParent(parent);
            rect.anchorMin = new Vector2(0, 0);
            rect.anchorMax = new Vector2(1, 1);
            // These offsets push each edge one unit past the parent's bounds, so no gap shows at
            // the borders.
            rect.offsetMax = new Vector2(1, 1);
            rect.offsetMin = new Vector2(-1, -1);
            rect.localPosition = Vector3.zero;
            rect.localScale = Vector3.one;

            img.color = color;
            // Sibling index 0 is drawn first, so the mask renders behind the other windows and
            // only gets clicks that miss them.
            rect.SetSiblingIndex(0);
            return maskGo;
        }
    }
}
