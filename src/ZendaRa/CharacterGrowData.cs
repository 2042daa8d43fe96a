/*
 * Serializable per-level growth row: the owning character id, hidden in the Inspector, a level
 * stored as a string, stat values and a skeleton name.
 */
using System;
using UnityEngine;
namespace ZendaRa {
    /// <summary>
    /// 角色成长数据
    /// </summary>
    [Serializable]
    public class CharacterGrowData : ZendaRaObject {
        [HideInInspector]
        public string characterId;
        public string level;
        public float attack;
        public float defence;
        public float hp;
        public string skeletonName;
    }
}
