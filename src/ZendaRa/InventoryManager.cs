/*
 * Runs a drag-and-drop picker in which items from a looping scroll list are dragged into a fixed
 * row of frames, moved between frames, or dropped elsewhere to go back to the list. A held
 * InventoryPickupItem calls OnHeroBeginDrag, which picks what to drag: a pooled copy of a list
 * cell, or a placed item taken out of its frame. Update then polls a single touch. MouseMove moves
 * the item, and MouseUp ends the drag by snapping the item to the nearest frame in reach, making
 * room by shifting or displacing placed items, or sending it back. selectedItemArray and
 * selectedItemIDSet hold the placements and are updated together, while ITEM_MOVEING and
 * currentPickupItem mark a drag in progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
namespace ZendaRa
{
    public class InventoryManager : MonoBehaviour
    {
        /// <summary>
        /// Registers this component as the shared Instance that InventoryPickupItem reaches. A
        /// later instance's Awake replaces it, and OnDestroy clears it.
        /// </summary>
        private void Awake()
        {
            Instance = this;

        }
        private void OnDestroy()
        {
            Instance = null;
        }

        //item拖拽时射线会无法获取前面的ui按钮
        public static bool ITEM_MOVEING;
        public static InventoryManager Instance;

        /// <summary>
        /// Pool path for the dragged copies and for the items that InitStartSelectItem places from
        /// saved data.
        /// </summary>
        public string itemPrefabPath;
        /// <summary>
        /// Drop targets. Slot i of selectedItemArray pairs with frame i, and a drop snaps the item
        /// to that frame's world position.
        /// </summary>
        public Transform[] selectedFrameArray;//选择框图集
        /// <summary>
        /// Indexed like selectedFrameArray. At most one is shown: the frame the held item would
        /// snap to.
        /// </summary>
        public Transform[] highLightFrameArray;//选择框高亮图集
        /// <summary>
        /// Copied into scrollRect.totalCount by Init as the number of list cells.
        /// </summary>
        public int totalCount;

        /// <summary>
        /// Slot contents by frame index, null for an empty frame. Init sizes it to
        /// selectedFrameArray, and it is kept in step with selectedItemIDSet.
        /// </summary>
        [HideInInspector]
        public InventoryPickupItem[] selectedItemArray;//选中的node集合

        /// <summary>
        /// Index values of the items now in frames. InventoryPickupItem.InitSinceShow reads it to
        /// show those list cells as DISABLE.
        /// </summary>
        private HashSet<int> selectedItemIDSet;//选择的图片id

        public HashSet<int> SelectedItemIDSet
        {
            get
            {
                return selectedItemIDSet;
            }
        }

        public LoopScrollRect scrollRect;

        /// <summary>
        /// The item under the finger, held from OnHeroBeginDrag until a drop finishes, including
        /// any fly-back tween. While it is non-null, Update keeps running and InventoryPickupItem
        /// ignores clicks.
        /// </summary>
        private InventoryPickupItem currentPickupItem;
        public InventoryPickupItem CurrentPickupItem
        {
            get
            {
                return currentPickupItem;
            }
        }
        private RectTransform rectTransform;

        //拖动元素最小拖动距离
        private const float MIN_DRAG_GAP = 1;

        /// <summary>
        /// Must run before any drag, drop or InventoryPickupItem.InitSinceShow, since it creates
        /// the slot array and the id set they use.
        /// </summary>
        public void Init()
        {
            scrollRect.totalCount = totalCount;
            rectTransform = GetComponent<RectTransform>();
            selectedItemArray = new InventoryPickupItem[selectedFrameArray.Length];
            selectedItemIDSet = new HashSet<int>();
        }

        /// <summary>
        /// Re-enabling abandons any drag in progress by clearing ITEM_MOVEING and
        /// currentPickupItem. Because no item is held, every highlight is hidden, and each placed
        /// item is snapped back onto its frame.
        /// </summary>
        private void OnEnable()
        {
            ITEM_MOVEING = false;
            currentPickupItem = null;
            HighLightSelectedFrame();

            //重设选中store item的位置
            for (int i = 0; i < selectedItemArray.Length; i++)
            {
                if (selectedItemArray[i] != null)
                {
                    selectedItemArray[i].transform.position = selectedFrameArray[i].transform.position;
                }
            }
        }

        /// <summary>
        /// 由loopscrollrect激活调用
        /// </summary>
        /// <param name="item"></param>
        public void OnHeroBeginDrag(InventoryPickupItem item)
        {
            // Called by InventoryPickupItem once its hold delay ends; items in any other status
            // are ignored.
            switch (item.ItemStatus)
            {
                case InventoryItemStatus.IN_INVENTORY:
                    // The list cell stays where it is as DISABLE, and a pooled copy with the same
                    // Index becomes the dragged item, scaled to 1.1. The scroll rect is frozen so
                    // the list cannot move under the drag.
                    item.ItemStatus = InventoryItemStatus.DISABLE;
                    currentPickupItem = ResourceManager.Instance.GetObjectFromPool(itemPrefabPath, true).GetComponent<InventoryPickupItem>();
                    currentPickupItem.InitSinceShow(item.Index);
                    currentPickupItem.ItemStatus = InventoryItemStatus.OUT_INVENTORY;
                    currentPickupItem.transform.SetParent(transform);
                    currentPickupItem.transform.localScale = Vector3.one * 1.1f;
                    currentPickupItem.transform.position = item.transform.position;
                    scrollRect.enabled = false;
                    break;

                case InventoryItemStatus.IN_TARGET_GROUP:
                    // A placed item is dragged itself. Its slot and id are freed at once, so its
                    // frame counts as empty during the drag, and SetAsLastSibling draws it above
                    // the other items.
                    currentPickupItem = item;
                    currentPickupItem.ItemStatus = InventoryItemStatus.OUT_TARGET_GROUP;
                    selectedItemArray[item.IndexAtTargetGroup] = null;
                    selectedItemIDSet.Remove(item.Index);
                    currentPickupItem.IndexAtTargetGroup = -1;
                    currentPickupItem.transform.SetAsLastSibling();
                    break;
            }
        }

        //拖动
        private void MouseMove(Vector3 position)
        {
            // The point comes from Input.mousePosition, with Camera.main as the canvas camera.
            // Setting localPosition works because dragged items are parented to this transform.
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, Input.mousePosition, Camera.main, out pos);//屏幕坐标改成UGUI坐标
            currentPickupItem.transform.localPosition = pos;
        }

        //放下与选择框比较
        private void MouseUp(Vector3 position)
        {

            //找到离选择框最近的距离
            float minDistance = float.MaxValue;
            int minDistanceIndex = -1;

            // Picks the nearest frame whose centre is less than MIN_DRAG_GAP (1 world unit) from
            // the item. With frames 0.4 and 0.8 away, the first wins. With every frame 1 or more
            // away, minDistanceIndex stays -1 and the item goes back to the list.
            for (int i = 0; i < selectedFrameArray.Length; i++)
            {
                float distance = Vector2.Distance(currentPickupItem.transform.position, selectedFrameArray[i].position);
                if (distance < MIN_DRAG_GAP && minDistance > distance)
                {
                    minDistance = distance;
                    minDistanceIndex = i;
                }
            }

            if (minDistanceIndex != -1)
            {
                if (selectedItemArray[minDistanceIndex] == null)//如果选择框没有图片,直接赋值
                {
                    selectedItemArray[minDistanceIndex] = currentPickupItem;
                    selectedItemIDSet.Add(currentPickupItem.Index);
                    currentPickupItem.IndexAtTargetGroup = minDistanceIndex;
                    currentPickupItem.ItemStatus = InventoryItemStatus.IN_TARGET_GROUP;
                    currentPickupItem.transform.position = selectedFrameArray[minDistanceIndex].transform.position;
                    currentPickupItem.transform.localScale = Vector3.one;
                    // Every finished drop ends the same way: the scroll rect is enabled,
                    // currentPickupItem and ITEM_MOVEING are cleared, and the highlights are
                    // refreshed.
                    scrollRect.enabled = true;
                    currentPickupItem = null;
                    HighLightSelectedFrame();

                    ITEM_MOVEING = false;
                    return;
                }

                int len = selectedItemArray.Length;

                int emptyItemIndex = -1;//最近的空位index
                if (currentPickupItem.ItemStatus == InventoryItemStatus.OUT_TARGET_GROUP)//如果选择框已经有该位图片,先查找是否有空位,再迁移
                {
                    //先找后方是否有空位
                    for (int i = minDistanceIndex; i < len; i++)
                    {
                        if (selectedItemArray[i] == null)
                        {
                            emptyItemIndex = i;
                            break;
                        }
                    }
                    // Forward case: with slots [A, B, null, D] and a drop on 1, the search finds
                    // 2, so B moves to 2 and the item takes 1, giving [A, X, B, D]. Each moved
                    // item gets its new IndexAtTargetGroup and frame position.
                    if (emptyItemIndex != -1)
                    {
                        for (int i = emptyItemIndex; i > minDistanceIndex; i--)
                        {
                            selectedItemArray[i] = selectedItemArray[i - 1];
                            selectedItemArray[i].IndexAtTargetGroup = i;
                            selectedItemArray[i].transform.position = selectedFrameArray[i].transform.position;
                        }
                        selectedItemArray[minDistanceIndex] = currentPickupItem;
                        selectedItemIDSet.Add(currentPickupItem.Index);
                        currentPickupItem.IndexAtTargetGroup = minDistanceIndex;
                        currentPickupItem.ItemStatus = InventoryItemStatus.IN_TARGET_GROUP;
                        currentPickupItem.transform.position = selectedFrameArray[minDistanceIndex].transform.position;
                        currentPickupItem.transform.localScale = Vector3.one;
                        scrollRect.enabled = true;
                        currentPickupItem = null;
                        HighLightSelectedFrame();
                        ITEM_MOVEING = false;
                        return;
                    }
                    emptyItemIndex = -1;

                    //再找前方是否有空位
                    for (int i = minDistanceIndex; i >= 0; i--)
                    {
                        if (selectedItemArray[i] == null)
                        {
                            emptyItemIndex = i;
                            break;
                        }
                    }


                    // Backward case: with [null, A, B, C] and a drop on 2, the forward search
                    // finds nothing and the backward one finds 0. A and B each move down one and
                    // the item takes 2, giving [A, B, X, C].
                    if (emptyItemIndex != -1)
                    {
                        for (int i = emptyItemIndex; i < minDistanceIndex; i++)
                        {
                            selectedItemArray[i] = selectedItemArray[i + 1];
                            selectedItemArray[i].IndexAtTargetGroup = i;
                            selectedItemArray[i].transform.position = selectedFrameArray[i].transform.position;
                        }
                        selectedItemArray[minDistanceIndex] = currentPickupItem;
                        selectedItemIDSet.Add(currentPickupItem.Index);
                        currentPickupItem.IndexAtTargetGroup = minDistanceIndex;
                        currentPickupItem.ItemStatus = InventoryItemStatus.IN_TARGET_GROUP;
                        currentPickupItem.transform.position = selectedFrameArray[minDistanceIndex].transform.position;
                        currentPickupItem.transform.localScale = Vector3.one;
                        scrollRect.enabled = true;
                        currentPickupItem = null;
                        HighLightSelectedFrame();
                        ITEM_MOVEING = false;
                        return;
                    }
                }
                else//直接迁移
                {
                    // An item from the list dropped on an occupied frame replaces the occupant,
                    // whose id is removed and which goes back to the list.
                    InventoryPickupItem removeItem = selectedItemArray[minDistanceIndex];
                    selectedItemIDSet.Remove(removeItem.Index);

                    selectedItemArray[minDistanceIndex] = currentPickupItem;
                    selectedItemIDSet.Add(currentPickupItem.Index);
                    currentPickupItem.IndexAtTargetGroup = minDistanceIndex;
                    currentPickupItem.ItemStatus = InventoryItemStatus.IN_TARGET_GROUP;
                    currentPickupItem.transform.position = selectedFrameArray[minDistanceIndex].transform.position;
                    currentPickupItem.transform.localScale = Vector3.one;
                    // The scroll rect stays frozen while the displaced item flies back; it is
                    // enabled again at the end of either branch below.
                    scrollRect.enabled = false;
                    // If the occupant has no cell, it is pooled at once with no flight.
                    Transform removeItemTargetTransform = scrollRect.GetCellTransform(removeItem.Index);

                    //如果被移除的item不在panel上
                    if (removeItemTargetTransform == null)
                    {
                        removeItem.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                        removeItem.IndexAtTargetGroup = -1;
                        ResourceManager.Instance.ReturnTransformToPool(removeItem.transform);
                        scrollRect.enabled = true;
                        currentPickupItem = null;
                        HighLightSelectedFrame();
                        ITEM_MOVEING = false;
                        return;
                    }
                    // Otherwise it flies to its cell over 0.05 s, and only then is it pooled. The
                    // cell at that index is set back to IN_INVENTORY and redrawn with RefreshCell.
                    removeItem.transform.DOMove(removeItemTargetTransform.position, 0.05f).OnComplete(() =>
                    {
                        removeItem.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                        removeItem.IndexAtTargetGroup = -1;
                        ResourceManager.Instance.ReturnTransformToPool(removeItem.transform);

                        //刷新一次scrollrect，免得effecttip的参数不对
                        InventoryPickupItem item = removeItemTargetTransform.GetComponent<InventoryPickupItem>();
                        item.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                        item.IndexAtTargetGroup = -1;
                        scrollRect.RefreshCell(removeItem.Index);

                        scrollRect.enabled = true;
                        currentPickupItem = null;
                        HighLightSelectedFrame();
                        ITEM_MOVEING = false;
                    });
                    // Returning here leaves currentPickupItem set until the tween ends. Update
                    // therefore keeps refreshing highlights, and clicks on items stay blocked.
                    return;
                }
            }
            else
            {
                // With no frame in reach, the item heads back to the list cell found by its Index.
                Transform removeItemTargetTransform = scrollRect.GetCellTransform(currentPickupItem.Index);
                //如果在panel上,飞回去
                if (removeItemTargetTransform == null)
                {
                    // With no cell for it, the item is pooled straight away.
                    currentPickupItem.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                    currentPickupItem.IndexAtTargetGroup = -1;
                    ResourceManager.Instance.ReturnTransformToPool(currentPickupItem.transform);
                    scrollRect.enabled = true;
                    currentPickupItem = null;
                    HighLightSelectedFrame();
                    ITEM_MOVEING = false;
                    return;
                }
                // Marked IN_INVENTORY at once, so Update no longer drags or drops it while it flies.
                currentPickupItem.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                // The 0.2 s flight ends by pooling the item, setting the cell at that index to
                // IN_INVENTORY and redrawing all cells. An item dragged out of a frame lost its id
                // at pickup, so its list cell comes back usable.
                currentPickupItem.transform.DOMove(removeItemTargetTransform.position, 0.2f).OnComplete(() =>
                {
                    scrollRect.enabled = true;
                    currentPickupItem.IndexAtTargetGroup = -1;
                    ResourceManager.Instance.ReturnTransformToPool(currentPickupItem.transform);

                    InventoryPickupItem item = removeItemTargetTransform.GetComponent<InventoryPickupItem>();
                    item.ItemStatus = InventoryItemStatus.IN_INVENTORY;
                    item.IndexAtTargetGroup = -1;
                    scrollRect.RefreshCells();
                    currentPickupItem = null;
                    HighLightSelectedFrame();
                    ITEM_MOVEING = false;
                });
            }
        }

        /// <summary>
        /// 使用历史数据载入起始选中物品
        /// </summary>
        /// <param name="idArray"></param>
        public void InitStartSelectItem(int[] idArray)
        {
            // Saved slots are applied only when every frame is empty, so calling this after items
            // are placed does nothing.
            for (int i = 0; i < selectedItemArray.Length; i++)
            {
                if (selectedItemArray[i] != null)
                {
                    return;
                }
            }

            for (int i = 0; i < idArray.Length; i++)
            {
                // Entry i fills frame i, and -1 leaves that frame empty. ItemStatus is set after
                // InitSinceShow and overrides whatever status it picked. The id goes into
                // selectedItemIDSet so matching list cells show as DISABLE.
                if (idArray[i] != -1)
                {
                    startItem = ResourceManager.Instance.GetObjectFromPool(itemPrefabPath, true).GetComponent<InventoryPickupItem>();
                    startItem.transform.SetParent(transform);
                    startItem.transform.position = selectedFrameArray[i].position;
                    startItem.transform.localScale = Vector3.one;
                    startItem.InitSinceShow(idArray[i]);
                    selectedItemArray[i] = startItem;
                    startItem.ItemStatus = InventoryItemStatus.IN_TARGET_GROUP;
                    startItem.IndexAtTargetGroup = i;
                    selectedItemIDSet.Add(idArray[i]);
                }
            }
        }


        //刷新选择框之间的高亮帧
        private void HighLightSelectedFrame()
        {
            // Uses the same nearest-frame rule as MouseUp, so the lit frame is where a drop at
            // this moment would land. With no item held, every highlight is hidden.
            float minDistance = float.MaxValue;
            int minDistanceIndex = -1;
            if (currentPickupItem != null)
            {

                for (int i = 0; i < selectedFrameArray.Length; i++)
                {
                    float distance = Vector2.Distance(currentPickupItem.transform.position, selectedFrameArray[i].position);
                    if (distance < MIN_DRAG_GAP && minDistance > distance)
                    {
                        minDistance = distance;
                        minDistanceIndex = i;
                    }
                }
            }

            if (minDistanceIndex != -1)
            {
                for (int i = 0; i < highLightFrameArray.Length; i++)
                {
                    if (i == minDistanceIndex)
                    {
                        highLightFrameArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        highLightFrameArray[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < highLightFrameArray.Length; i++)
                {
                    highLightFrameArray[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Scratch reference reused by InitStartSelectItem for each item it creates.
        /// </summary>
        InventoryPickupItem startItem;

        /// <summary>
        /// Drag input is polled here rather than through UI drag events. Only a single touch is
        /// read: with no touches or more than one, the dragged item neither moves nor drops. An
        /// item flying after a drop (no longer OUT_*) is left to its flight.
        /// </summary>
        private void Update()
        {
            if (currentPickupItem != null)
            {
                if (Input.touchCount == 1 && (currentPickupItem.ItemStatus == InventoryItemStatus.OUT_INVENTORY || currentPickupItem.ItemStatus == InventoryItemStatus.OUT_TARGET_GROUP))
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Ended)
                    {
                        MouseUp(touch.position);
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        MouseMove(touch.position);
                    }
                }
                // Runs every frame while an item is held, including during a fly-back, so the
                // highlight follows the item as it moves.
                HighLightSelectedFrame();
            }
        }


        //清除,单例
        public void Clear()
        {
            // Returns each placed item to the pool, then empties the slots, the id set and the
            // scroll cells.
            for (int i = 0; i < selectedItemArray.Length; i++)
            {
                if (selectedItemArray[i] != null)
                {
                    ResourceManager.Instance.ReturnObjectToPool(selectedItemArray[i].gameObject);
                    selectedItemArray[i] = null;
                }
            }

            selectedItemIDSet.Clear();
            scrollRect.ClearCells();
            ITEM_MOVEING = false;
        }
    }
}
