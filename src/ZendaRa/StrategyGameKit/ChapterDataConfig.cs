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
        /// 初始化
        /// </summary>
        public void Init()
        {
            this.chapterDataDictionary = this.chapterDataList.ToDictionary(d => d.id, d => d);
        }
    }
}
