/*
 * Declares serializable records for buffs and character composition, plus a table of global
 * constants. The global table is filled from its list and indexed by id only when Init runs.
 * BuffData can be built with type-specific defaults or left empty for deserialization.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Buff数据
    /// </summary>
    [Serializable]
    public class BuffData
    {
        public string id;
        public BuffType buffType;
        public float duration;
        public float value;
        public float interval;

        public string effectResourcePath;

        /// <summary>
        /// Every field except buffType gets a default: an empty id, zero value, and float.MaxValue
        /// for duration and interval, so the buff effectively never expires or ticks.
        /// </summary>
        public BuffData(BuffType buffType)
        {
            this.id = "";
            this.buffType = buffType;
            this.duration = float.MaxValue;
            this.value = 0f;
            this.interval = float.MaxValue;

            this.effectResourcePath = "-1";
        }

        /// <summary>
        /// Leaves all fields at language defaults: null strings, zero numbers and the enum's zero
        /// value.
        /// </summary>
        public BuffData()
        {
        }
    }

    /// <summary>
    /// 角色合成数据
    /// </summary>
    [Serializable]
    public class CharacterComposeData
    {
        public string characterId;
        public string characterCompose1;
        public string characterCompose2;
        public int gold;
        public float successRate;
        public int successNeedGold;
    }

    [Serializable]
    public class GlobalDataConfig
    {
        [HideInInspector]
        public Dictionary<string, GlobalData> globalDataDictionary;

        public List<GlobalData> globalDataList;

        public void Init()
        {
            // Rebuilt on each call; a duplicate or null id in globalDataList makes ToDictionary
            // throw.
            globalDataDictionary = globalDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
