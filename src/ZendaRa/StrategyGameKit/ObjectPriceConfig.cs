/*
 * Serializable wrapper around a list of ObjectPriceData, with no lookup built.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ObjectPriceConfig
    {
        public List<ObjectPriceData> objectPriceDataList;
    }
}
