/*
 * Serializable wrapper around a list of CharacterDamageData, with no lookup built.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class CharacterDamageDataConfig
    {
        public List<CharacterDamageData> characterDamageDataList;
    }
}
