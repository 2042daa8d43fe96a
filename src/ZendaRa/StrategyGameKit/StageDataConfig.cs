namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 关卡数据
    /// </summary>
    [Serializable]
    public class StageDataConfig
    {
        [HideInInspector]
        public Dictionary<string, StageData> stageDataDictionary;

        public List<StageData> stageDataList;

        /// <summary>
        /// 无尽模式可随机的关卡ID
        /// </summary>
        public List<string> endlessStageIdList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            this.stageDataDictionary = this.stageDataList.ToDictionary(d => d.id, d => d);
        }

        /// <summary>
        /// A random id from endlessStageIdList; each should be a key of stageDataDictionary.
        /// </summary>
        public string RandomAEndlessStage()
        {
            return this.endlessStageIdList[UnityEngine.Random.Range(0, this.endlessStageIdList.Count)];
        }
    }
}
