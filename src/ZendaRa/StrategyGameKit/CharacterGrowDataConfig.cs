/*
 * Indexes character growth records by character and level once Init runs.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class CharacterGrowDataConfig
    {
        public List<CharacterGrowData> characterGrowDataList;

        public Dictionary<string, CharacterGrowData> characterGrowDataDictionary;

        public void Init()
        {
            // The key joins characterId and level as text, so "c01" with level 3 becomes "c013"; a
            // repeated key makes ToDictionary throw.
            this.characterGrowDataDictionary = this.characterGrowDataList.ToDictionary(cd => cd.characterId + cd.level, cd => cd);
        }
    }
}
