/*
 * Pooled list item that records the data index it was last shown for. InitSinceShow sets it, and
 * subclasses extend it.
 */
using UnityEngine;

namespace ZendaRa
{
    public class LoopScrollRectItem : PoolObject
    {
        public virtual int Index { get; protected set; }

        public virtual void InitSinceShow(int index)
        {
            Index = index;
        }

        /// <summary>
        /// 兼容改名前
        /// </summary>
        /// <param name="index"></param>
        public void ScrollCellIndex(int index)
        {
            InitSinceShow(index);
        }
    }
}
