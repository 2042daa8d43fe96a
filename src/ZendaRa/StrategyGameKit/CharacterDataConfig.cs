/*
 * Holds character records as a list and, once Init has initialized each record, also as a
 * dictionary keyed by Id.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 角色数据
    /// </summary>
    [Serializable]
    public class CharacterDataConfig
    {
        public List<CharacterData> characterDataList;

        public Dictionary<string, CharacterData> characterDataDictionary;

        public void Init()
        {
            foreach (var item in characterDataList)
            {
                item.Init();
            }

            // Built after the per-item Init calls; ToDictionary throws on a duplicate or null Id.
            characterDataDictionary = characterDataList.ToDictionary(cd => cd.Id, cd => cd);
        }
    }
}
