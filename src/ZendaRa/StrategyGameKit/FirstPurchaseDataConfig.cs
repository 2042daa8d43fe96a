/*
 * Keeps the first-purchase rows as a serialized list; Init builds the lookup by id, which stays
 * null until then.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 首充数据
    /// </summary>
    [Serializable]
    public class FirstPurchaseDataConfig
    {
        [HideInInspector]
        public Dictionary<string, FirstPurchaseData> firstPurchaseDataDictionary;

        public List<FirstPurchaseData> firstPurchaseDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // ToDictionary throws if two rows share an id or an id is null.
            this.firstPurchaseDataDictionary = this.firstPurchaseDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
