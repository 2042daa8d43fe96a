using System;
using UnityEngine;

namespace ZendaRa.Math
{
    /// <summary>
    /// 数字区间，格式为[a1, a2, a3, ……, aN]
    /// <para>表示以下数字区间：[a1, a2), [a2, a3), ……, [aN-1, aN), [aN, +∞)</para>
    /// </summary>
    public class NumberAxis
    {
        public float[] NumberArray { get; set; }

        public NumberAxis()
        { }

        public NumberAxis(float[] NumberArray)
        {
            this.NumberArray = NumberArray;
        }

        /// <summary>
        /// 判断某个数落在那个区间块并返回索引
        /// <para>注意：数字区间数组中的数字必须是升序排列</para>
        /// </summary>
        /// <param name="Number">指定的数字</param>
        /// <returns>对应的区间块索引</returns>
        public int GetBlockIndex(float Number)
        {
            for (int i = 0; i < NumberArray.Length; i++)
                if (NumberArray[i] > Number)
                    return i - 1;
            return NumberArray.Length - 1;
        }

    }
}
