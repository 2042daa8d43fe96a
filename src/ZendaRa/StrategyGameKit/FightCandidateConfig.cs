namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 战斗候选单位表：角色ID与魔法(攻击)ID
    /// </summary>
    [Serializable]
    public class FightCandidateConfig
    {
        public List<string> FightCandidateList;

        public List<string> FightMagiCandidateList;

        /// <summary>
        /// FightView walks both lists, so they are never left null. Until a team has been chosen,
        /// the saved selection that CharacterLoader deploys is FightCandidateList.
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

            if (!PlayerPrefs.HasKey(KeyCenter.FightCandidateConfigKey))
            {
                PlayerPrefsX.SetStringArray(KeyCenter.FightCandidateConfigKey, this.FightCandidateList.ToArray());
            }
        }
    }
}
