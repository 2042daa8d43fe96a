/*
 * Keeps the guide rows as a serialized list and, after Init, a lookup keyed by each row's ID.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 引导数据
    /// </summary>
    [Serializable]
    public class GuideDataconfig
    {
        [HideInInspector]
        public Dictionary<string, GuideData> guideDataDictionary;

        public List<GuideData> guideDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The key here is ID, not id; a repeated or null ID makes ToDictionary throw.
            this.guideDataDictionary = this.guideDataList.ToDictionary(d => d.ID, d => d);
        }
    }
}
