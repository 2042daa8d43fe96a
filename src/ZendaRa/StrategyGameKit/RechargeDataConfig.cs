/*
 * Keeps the recharge rows as a serialized list and, once Init runs, a lookup of them by id.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 充值数据
    /// </summary>
    [Serializable]
    public class RechargeDataConfig
    {
        [HideInInspector]
        public Dictionary<string, RechargeData> rechargeDataDictionary;

        public List<RechargeData> rechargeDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Each id must be unique and not null, or ToDictionary throws and no lookup is built.
            this.rechargeDataDictionary = this.rechargeDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
