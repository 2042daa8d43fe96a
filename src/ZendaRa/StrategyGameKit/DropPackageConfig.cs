/*
 * Keeps the drop-package rows as a serialized list and, after Init, a dictionary of them keyed by
 * id.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 掉落包数据
    /// </summary>
    [Serializable]
    public class DropPackageConfig
    {
        [HideInInspector]
        public Dictionary<string, DropPackageData> dropPackageDataDictionary;

        public List<DropPackageData> dropPackageDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // A repeated or null id makes ToDictionary throw, so every row needs its own id.
            this.dropPackageDataDictionary = this.dropPackageDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
