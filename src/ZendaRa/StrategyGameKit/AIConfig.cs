/*
 * Holds the AI rows from the inspector and indexes them by id once Init runs.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// AI数据
    /// </summary>
    [Serializable]
    public class AIConfig
    {
        [HideInInspector]
        public Dictionary<string, AIData> aiDictionary;

        public List<AIData> aiDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // ToDictionary throws on a duplicate id, and the dictionary stays null until Init is
            // called.
            this.aiDictionary = this.aiDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
