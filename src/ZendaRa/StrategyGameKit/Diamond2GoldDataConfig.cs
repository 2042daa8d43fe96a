/*
 * Keeps the diamond-to-gold rows as a serialized list and, once Init has run, a lookup of them by
 * their id.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 钻石兑换金币数据
    /// </summary>
    [Serializable]
    public class Diamond2GoldDataConfig
    {
        [HideInInspector]
        public Dictionary<string, Diamond2GoldData> diamond2GoldDataDictionary;

        public List<Diamond2GoldData> diamond2GoldDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Ids must be unique and not null; ToDictionary throws on a repeat or a null key.
            this.diamond2GoldDataDictionary = this.diamond2GoldDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
