/*
 * Keeps the skill-level rows as a serialized list; Init turns them into a lookup keyed by id.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 技能升级数据
    /// </summary>
    [Serializable]
    public class SkillLevelDataConfig
    {
        [HideInInspector]
        public Dictionary<string, SkillLevelData> SkillLevelDataDictionary;

        public List<SkillLevelData> SkillLevelDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The dictionary is null before this runs; a repeated or null id makes ToDictionary
            // throw.
            this.SkillLevelDataDictionary = this.SkillLevelDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
