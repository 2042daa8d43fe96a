namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 根据玩家战斗单位数量而解锁的战斗单位候选表，按槽位序号读取
    /// </summary>
    [Serializable]
    public class EmbattleUnlockDataConfig
    {
        public List<EmbattleUnlockSlotData> EmbattleUnlockDataList;

        public List<EmbattleUnlockMagicSlotData> EmbattleUnlockMagicDataList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
        }
    }
}
