/*
 * Builds a line of count randomly chosen prefab instances spaced distance apart and scrolls them
 * endlessly in one direction. Each item that leaves one end is wrapped to sit behind its neighbour
 * at the other. As a plain serializable class, it needs its owner to call Init once and then
 * Update every frame.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ZendaRa
{
    /// <summary>
    /// 无限滑动元素列表
    /// </summary>
    [System.Serializable]
    public class MovingObject
    {
        /// <summary>
        /// Built by Init in layout order, with index 0 the leftmost or lowest item; the wrapping in
        /// Update depends on that order.
        /// </summary>
        private List<Transform> transformList;
        public List<Transform> TransformList
        {
            get
            {
                return transformList;
            }
        }

        private float maxShift;
        private float minShift;

        public float moveVelocityFractor = 1;//速度修正
        public GameObject[] prefabArray;
        public bool flip;
        public float distance;
        public Direction moveDirection;
        public int count;
        public Transform parent;
        private Vector3 moveVector3;

        public bool randomShow = false;//在移动过程中随机化元素之间的距离

        public void Init()
        {
            transformList = new List<Transform>();
            // The limits are measured from the centre. Count 5 and distance 2 give -4 and 4,
            // matching positions -4, -2, 0, 2, 4; count 4 gives -4 and 2 for positions -4, -2, 0,
            // 2.
            minShift = -(count / 2) * distance;  //移动到最左侧
            maxShift = ((count - 1) - (count / 2)) * distance;  //移动到最右侧

            for (int i = 0; i < count; i++)
            {
                GameObject prefab = prefabArray[Random.Range(0, prefabArray.Length)];
                // A null prefab leaves a gap in the layout and makes transformList shorter than
                // count.
                if (prefab == null)
                {
                    continue;
                }
                var child = GameObject.Instantiate(prefab);
                if (flip)
                {
                    // Only the first child is mirrored, so the root's axes, and with them the
                    // movement, stay unflipped.
                    child.transform.GetChild(0).localScale = new Vector3(-1f, 1f, 1f);
                }

                Animator anim = child.GetComponent<Animator>();
                if (anim != null)
                {
                    // Starts the default clip at a random point so the instances do not animate in
                    // step.
                    foreach (var clip in anim.runtimeAnimatorController.animationClips)
                    {
                        if (clip.name == "default")
                        {
                            anim.Play("default", 0, Random.Range(0f, 1f));
                        }
                    }
                }
                child.transform.SetParent(parent, false);//instantiate过后要马上和parent关联
                switch (moveDirection)
                {
                    case Direction.Up:
                    case Direction.Down:
                        child.transform.localPosition = new Vector3(0, (i - count / 2) * distance, 0);
                        break;

                    case Direction.Left:
                    case Direction.Right:
                        child.transform.localPosition = new Vector3((i - count / 2) * distance, 0, 0);
                        break;
                }

                transformList.Add(child.transform);
            }

            switch (moveDirection)
            {
                case Direction.Up:
                    moveVector3 = Vector3.up;
                    break;

                case Direction.Down:
                    moveVector3 = Vector3.down;
                    break;

                case Direction.Left:
                    moveVector3 = Vector3.left;
                    break;

                case Direction.Right:
                    moveVector3 = Vector3.right;
                    break;
            }
        }

        public void Update()
        {
            for (int i = 0; i < transformList.Count; i++)
            {
                // Translate works in each item's own space, moving moveVelocityFractor units per
                // second.
                transformList[i].Translate(moveVector3 * Time.deltaTime * moveVelocityFractor);
            }
            for (int i = 0; i < transformList.Count; i++)
            {
                int index;
                // Drawn for each item, whether or not it wraps this frame. With randomShow off,
                // the spacing stays exactly distance.
                float gap = (randomShow) ? Random.Range(0.5f ,1.5f)*distance : distance;
                switch (moveDirection)
                {
                    case Direction.Left:
                        if (transformList[i].localPosition.x < minShift)
                        {
                            // Moving left, item 0 leaves first and is placed after the last item,
                            // then item 1 after item 0, and so on. With items at -4.1, -2.1, -0.1,
                            // 1.9, 3.9 and gap 2, item 0 moves to 5.9.
                            index = i == 0 ? transformList.Count - 1 : i - 1;
                            transformList[i].localPosition = new Vector3(transformList[index].localPosition.x + gap, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;

                    case Direction.Right:
                        if (transformList[i].localPosition.x > maxShift)
                        {
                            // Moving right, the order runs the other way: the last item leaves
                            // first and goes before item 0.
                            index = i == transformList.Count - 1 ? 0 : i + 1;
                            transformList[i].localPosition = new Vector3(transformList[index].localPosition.x - gap, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;

                    case Direction.Down:
                        // Down and Up mirror Left and Right on the y axis.
                        if (transformList[i].localPosition.y < minShift)
                        {
                            index = i == 0 ? transformList.Count - 1 : i - 1;
                            transformList[i].localPosition = new Vector3(0, transformList[index].localPosition.y + gap, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;

                    case Direction.Up:
                        if (transformList[i].localPosition.y > maxShift)
                        {
                            index = i == transformList.Count - 1 ? 0 : i + 1;
                            transformList[i].localPosition = new Vector3(0, transformList[index].localPosition.y - gap, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;
                }
            }
        }
    }
}
