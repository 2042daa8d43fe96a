/*
 * Stores NPC records as a list and, after Init, also as a dictionary keyed by Id. The dictionary
 * is hidden in the Inspector.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// NPC数据
    /// </summary>
    [Serializable]
    public class NPCConfig
    {
        /// <summary>
        /// NPC字典
        /// </summary>
        [HideInInspector]
        public Dictionary<string, NPCData> npcDataDictionary;

        /// <summary>
        /// NPC列表
        /// </summary>
        public List<NPCData> npcDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The lookup exists only after this call; a duplicate or null Id makes ToDictionary
            // throw.
            this.npcDataDictionary = this.npcDataList.ToDictionary(cd => cd.Id, cd => cd);
        }
    }
}
