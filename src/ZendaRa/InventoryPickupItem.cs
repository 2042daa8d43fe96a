/*
 * Pickup item used by InventoryManager, both as a list cell and as the dragged or placed copy. Its
 * status follows the item through the drag states, and setting ItemStatus calls OnStatusChanged so
 * subclasses can redraw; OnClick is the other hook for them. A hold hands the item to
 * InventoryManager.OnHeroBeginDrag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
namespace ZendaRa
{
    /// <summary>
    /// A press starts a delayed drag. If a click arrives within TIME_GAP (0.25 s),
    /// StopAllCoroutines cancels the drag and frees ITEM_MOVEING, so a tap counts as a click and a
    /// hold counts as a drag.
    /// </summary>
    public class InventoryPickupItem : LoopScrollRectItem, IPointerDownHandler, IPointerClickHandler
    {
        private const float TIME_GAP = 0.25f;

        private Coroutine dragCoroutine;

        /// <summary>
        /// InitSinceShow writes this field directly and so does not call OnStatusChanged. Every
        /// other write in this class goes through ItemStatus.
        /// </summary>
        private InventoryItemStatus itemStatus;

        public virtual int IndexAtTargetGroup { get; set; }

        public InventoryItemStatus ItemStatus
        {
            get
            {
                return itemStatus;
            }

            set
            {
                itemStatus = value;
                OnStatusChanged();
            }
        }

        public override void InitSinceShow(int index)
        {
            base.InitSinceShow(index);
            transform.localScale = Vector3.one;
            IndexAtTargetGroup = -1;

            // A list cell whose id already sits in a frame shows as DISABLE, which OnPointerDown
            // refuses, so the same item cannot be picked up twice.
            if (InventoryManager.Instance.SelectedItemIDSet.Contains(Index))
            {
                itemStatus = InventoryItemStatus.DISABLE;
                return;
            }

            itemStatus = InventoryItemStatus.IN_INVENTORY;
        }

        /// <summary>
        /// UGUI组件IPointerDownHandler接口
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)
        {
            // Presses are ignored while ITEM_MOVEING is set by another press or drag, and in the
            // DISABLE and dragging states.
            if (InventoryManager.ITEM_MOVEING)
            {
                return;
            }
            switch (ItemStatus)
            {
                case InventoryItemStatus.IN_INVENTORY:
                case InventoryItemStatus.IN_TARGET_GROUP:
                    StartCoroutine(TouchStart());
                    break;
            }
        }

        /// <summary>
        /// //UGUI组件
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData)
        {
            // A click while an item is still dragged or flying back is ignored and leaves any
            // pending hold running.
            if (InventoryManager.Instance.CurrentPickupItem != null)
            {
                return;
            }
            StopAllCoroutines();
            InventoryManager.ITEM_MOVEING = false;
            if (ItemStatus == InventoryItemStatus.IN_INVENTORY || ItemStatus == InventoryItemStatus.IN_TARGET_GROUP)
            {
                OnClick();
            }
        }

        //开始拖拽
        private IEnumerator TouchStart()
        {
            // Set before the wait so other items ignore presses during it; InventoryManager clears
            // it when the drop finishes.
            InventoryManager.ITEM_MOVEING = true;
            yield return Yielders.GetWaitForSeconds(TIME_GAP);
            InventoryManager.Instance.OnHeroBeginDrag(this);
        }

        public virtual void OnClick()
        {

        }

        public virtual void OnStatusChanged()
        {

        }
    }
}
