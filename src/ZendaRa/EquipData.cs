/*
 * Serializable equipment row with defence and hp values, a sprite name, a nextLevelId string and a
 * describe id.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class EquipData : ZendaRaObject {
        public string id;
        public float defence;
        public float hp;
        public string equipSpriteName;
        public string nextLevelId;
        public string DescribeId;
    }
}
