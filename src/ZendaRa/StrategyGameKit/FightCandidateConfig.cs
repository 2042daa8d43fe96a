namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 战斗候选单位表：角色ID与魔法(攻击)ID
    /// </summary>
    [Serializable]
    public class FightCandidateConfig
    {
        public List<string> FightCandidateList;

        public List<string> FightMagiCandidateList;

        /// <summary>
        /// FightView walks both lists, so they are never left null.
        /// </summary>
        public void Init()
        {
            if (this.FightCandidateList == null)
            {
                this.FightCandidateList = new List<string>();
            }

            if (this.FightMagiCandidateList == null)
            {
                this.FightMagiCandidateList = new List<string>();
            }
        }
    }
}
