namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 根据玩家战斗单位数量而解锁的战斗单位候选表，按槽位序号读取
    /// </summary>
    [Serializable]
    public class EmbattleUnlockDataConfig
    {
        public List<EmbattleUnlockSlotData> EmbattleUnlockDataList;

        public List<EmbattleUnlockMagicSlotData> EmbattleUnlockMagicDataList;

        /// <summary>
        /// 初始化. Until a slot has been bought, the saved slot ids (the slots below them are open) count
        /// the rows owned from the start.
        /// </summary>
        public void Init()
        {
            if (!PlayerPrefs.HasKey("CurrentCombatCharacterSlotId"))
            {
                PlayerPrefs.SetInt("CurrentCombatCharacterSlotId", this.EmbattleUnlockDataList.Count(d => d.initOwn > 0));
            }

            if (!PlayerPrefs.HasKey("CurrentCombatMagicSlotId"))
            {
                PlayerPrefs.SetInt("CurrentCombatMagicSlotId", this.EmbattleUnlockMagicDataList.Count(d => d.initOwn > 0));
            }
        }
    }
}
