/*
 * Stores equipment records as a list and, after Init, also as a dictionary keyed by id. The
 * dictionary is hidden in the Inspector.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 装备数据
    /// </summary>
    [Serializable]
    public class EquipConfig
    {
        /// <summary>
        /// 装备字典
        /// </summary>
        [HideInInspector]
        public Dictionary<string, EquipData> equipDataDictionary;

        /// <summary>
        /// 装备列表
        /// </summary>
        public List<EquipData> equipDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Each call replaces the dictionary; a duplicate or null id makes ToDictionary throw.
            this.equipDataDictionary = this.equipDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
