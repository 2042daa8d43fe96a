/*
 * Runs a slot-machine style strip. Init lays out count pooled items itemSpacing apart in
 * containerRT, DoScroll tweens the container a whole number of item spacings, and Update moves
 * items that pass minShift or maxShift to the other end so the strip looks endless. When the tween
 * ends, the landing index is computed and SetPosition snaps the container and items back to a tidy
 * layout around it. stopRunning is true except while a scroll runs, and it gates both Update and
 * SetPosition.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using ZendaRa;

namespace ZendaRa
{
    public class ScrollPanel : MonoBehaviour
    {

        /// <summary>
        /// Kept in step with itemTransformList. Index i is both the layout slot and the data index
        /// that Init gives the item.
        /// </summary>
        List<ScrollPanelItem> itemList = new List<ScrollPanelItem>();
        List<Transform> itemTransformList = new List<Transform>();

        [Tooltip("元素预设路径")]
        public string itemPrefabPath;

        private int itemCount;

        [Tooltip("元素之间的距离")]
        public int itemSpacing; //元素之间的距离
        [Tooltip("元素缩放值")]
        public Vector3 scale;   //缩放值
        [Tooltip("元素滚动时间")]
        public float scrollTime;     //滑动时间
        [Tooltip("元素滚动多少倍于总元素数")]
        public int scrollRange;

        [Tooltip("界面中可显示元素的数量,奇数个")]
        public int itemShow;
        private float minShift = 0;
        private float maxShift = 0;

        [HideInInspector]
        public int selectItemIndex = 0;

        [Tooltip("元素容器")]
        public RectTransform containerRT; //UIPanel

        private float moveDistance;

        private bool stopRunning = false;

        private float spacingInWorldSpace;

        private Direction moveDirection;

        /// <summary>
        /// 初始化元素列表
        /// </summary>
        /// <param name="count"></param>
        public void Init(int count)
        {
            // Stops wrapping before the list is rebuilt and puts the container back at x 0, so
            // item i sits at i * itemSpacing.
            stopRunning = true;
            ClearItemList();
            containerRT.anchoredPosition = new Vector2(0, containerRT.anchoredPosition.y);
            selectItemIndex = 0;
            itemCount = count;
            for (int i = 0; i < itemCount; i++)
            {
                ScrollPanelItem item = ResourceManager.Instance.GetObjectFromPool(itemPrefabPath, true, 10, typeof(ScrollPanelItem)).GetComponent<ScrollPanelItem>();
                item.InitSinceShow(i);
                itemList.Add(item);
                item.transform.SetParent(containerRT);
                item.transform.localScale = scale;
                item.transform.localPosition = new Vector3(i * itemSpacing, 0, 0);
                itemTransformList.Add(item.transform);

            }
            // Needs at least two items, because the world-space spacing is read from items 0 and
            // 1. This keeps scroll distances and wrap limits in line with the canvas scale.
            spacingInWorldSpace = Mathf.Abs(itemTransformList[0].position.x - itemTransformList[1].position.x);

            // With itemShow 5, itemShow / 2 is 2 in integer division, so the limits lie 3 spacings
            // left and right of item 0 at rest.
            minShift = itemTransformList[0].position.x - spacingInWorldSpace * (Mathf.CeilToInt(itemShow / 2) + 1);
            maxShift = itemTransformList[0].position.x + spacingInWorldSpace * (Mathf.CeilToInt(itemShow / 2) + 1);
        }

        private void Update()
        {
            if (stopRunning)
            {
                return;
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                if (moveDirection == Direction.Left)
                {
                    // Moving left, an item past minShift goes one spacing after its predecessor in
                    // the list, and item 0 wraps behind the last item. Moving right is the mirror
                    // of this.
                    if (itemTransformList[i].position.x < minShift)
                    {
                        int index = (i == 0) ? itemList.Count - 1 : i - 1;
                        itemTransformList[i].position = new Vector3(itemTransformList[index].position.x + spacingInWorldSpace
                            , itemTransformList[i].position.y, 0);
                    }
                }
                else if (moveDirection == Direction.Right)
                {
                    if (itemTransformList[i].position.x > maxShift)
                    {
                        int index = (i == itemList.Count - 1) ? 0 : i + 1;
                        itemTransformList[i].position = new Vector3(itemTransformList[index].position.x - spacingInWorldSpace
                            , itemTransformList[i].position.y, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 洗牌后刷新itemlist
        /// </summary>
        public void RefreshItemList()
        {
            // Re-runs InitSinceShow so that list position i shows data index i again; positions
            // are not touched.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].InitSinceShow(i);
            }
        }

        public void ClearItemList()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                ResourceManager.Instance.ReturnObjectToPool(itemList[i].gameObject);
            }
            itemList.Clear();
            itemTransformList.Clear();
        }

        public void DoScroll(Action<int> completeCallback, Direction moveDirection = Direction.Left, int destination = -1)
        {
            this.moveDirection = moveDirection;
            stopRunning = false;
            int moveCount;
            float moveDistance;
            // Random landing: with scrollRange 3, 10 items and index 4, Range picks 20 to 29 (the
            // upper bound is excluded) and 4 is taken off, giving 16 to 25 steps.
            if (destination == -1)
            {
                moveCount = UnityEngine.Random.Range((scrollRange - 1) * itemCount, (scrollRange) * itemCount)-selectItemIndex;
                moveDistance = moveCount* spacingInWorldSpace;
            }
            else
            {
                // Chosen landing. Going from 4 to 7 with scrollRange 3 and 10 items gives 30 + 3 =
                // 33 steps, landing on (33 + 4) % 10 = 7; rightward it is 30 + 4 - 7 = 27 steps back.
                // The full laps keep the count positive even when the target is behind.
                moveCount = scrollRange * itemCount + (moveDirection == Direction.Left ? destination - selectItemIndex : selectItemIndex - destination);
                moveDistance = moveCount * spacingInWorldSpace;
            }

            // Moving left shifts the container toward negative x.
            int direction = (moveDirection == Direction.Left) ? -1 : 1;

            // DOBlendableMoveBy shifts the container relative to where it is, and Ease.InOutQuint
            // makes the move start and end slowly.
            containerRT.DOBlendableMoveBy(new Vector3(direction * moveDistance, 0, 0), scrollTime).SetEase(Ease.InOutQuint).OnComplete(() =>
            {
                stopRunning = true;
                // The callback runs before selectItemIndex changes, so reading it there still
                // gives the starting index. stopRunning is set first because SetPosition does
                // nothing while a scroll runs.
                if (completeCallback!=null) {
                    // The callback gets the offset moved, not the landing index (33 % 10 = 3).
                    completeCallback(moveCount % itemCount);
                }
                // Leftward the strip lands moveCount items on, rightward moveCount items back.
                selectItemIndex = ((selectItemIndex - direction * moveCount) % itemCount + itemCount) % itemCount;
                // The double modulo above keeps the index in range. Moving right 27 steps from 4
                // gives (4 - 27) % 10 = -3, then (-3 + 10) % 10 = 7.
                SetPosition(selectItemIndex);
               
                
            });
        }

        public void SetPosition(int index)
        {
            // Ignored during a scroll, so the tween and the wrapping are not disturbed.
            if (!stopRunning)
            {
                return;
            }
            // Item index lands at the container origin, where item 0 sat at rest.
            float distance = -index * itemSpacing;
            containerRT.anchoredPosition = new Vector2(distance, containerRT.anchoredPosition.y);
            selectItemIndex = index;


            for (int i = 0; i < itemTransformList.Count; i++)
            {
                itemTransformList[i].transform.localPosition = new Vector3(i * itemSpacing, 0, 0);
            }
            int showItemCount = Mathf.CeilToInt(itemShow / 2);
            // Near either end the visible neighbours would be missing, so items are wrapped in.
            // With 10 items and itemShow 5 (2 on each side), index 1 moves item 9 to -1 and item 8
            // to -2 spacings. Index 8 moves item 0 to 10 and item 1 to 11.
            if (index < showItemCount)
            {
                for (int i = itemList.Count - 1; i >= itemList.Count - showItemCount; i--)
                {
                    int targetIndex = (i == itemList.Count - 1) ? 0 : i + 1;
                    itemTransformList[i].localPosition = new Vector3(itemTransformList[targetIndex].localPosition.x - itemSpacing
                        , itemTransformList[i].localPosition.y, 0);
                }

            }
            else if (index >= itemCount - showItemCount)
            {
                for (int i = 0;  i< showItemCount; i++)
                {
                    int targetIndex = (i == 0) ? itemList.Count - 1 : i - 1;
                    itemTransformList[i].localPosition = new Vector3(itemTransformList[targetIndex].localPosition.x + itemSpacing
                        , itemTransformList[i].localPosition.y, 0);
                }
            }
        }
    }
}
