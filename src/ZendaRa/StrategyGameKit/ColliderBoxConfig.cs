/*
 * Serializable settings holding two prefab path strings for collider boxes.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class ColliderBoxConfig
    {
        public string squreBoxPrefabPath;
        public string circleBoxPrefabPath;
    }
}
