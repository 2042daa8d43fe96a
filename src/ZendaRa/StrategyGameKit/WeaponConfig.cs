/*
 * Stores weapon records as a list and, after Init, also as a dictionary keyed by Id. The
 * dictionary is hidden in the Inspector.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 武器数据
    /// </summary>
    [Serializable]
    public class WeaponConfig
    {
        /// <summary>
        /// 武器字典
        /// </summary>
        [HideInInspector]
        public Dictionary<string, WeaponData> weaponDataDictionary;

        /// <summary>
        /// 武器列表
        /// </summary>
        public List<WeaponData> weaponDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Replaces any earlier dictionary on each call; a duplicate or null Id makes
            // ToDictionary throw an exception.
            this.weaponDataDictionary = this.weaponDataList.ToDictionary(cd => cd.Id, cd => cd);
        }
    }
}
