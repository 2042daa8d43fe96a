namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 章节数据
    /// </summary>
    [Serializable]
    public class ChapterDataConfig
    {
        [HideInInspector]
        public Dictionary<string, ChapterData> chapterDataDictionary;

        public List<ChapterData> chapterDataList;

        /// <summary>
        /// Every chapter's stage ids in order: the main mission's stages, indexed by its progress.
        /// </summary>
        [HideInInspector]
        public List<string> stageIdList;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            this.chapterDataDictionary = this.chapterDataList.ToDictionary(d => d.id, d => d);
            this.stageIdList = this.chapterDataList.SelectMany(d => d.chapterList).ToList();
        }
    }
}
