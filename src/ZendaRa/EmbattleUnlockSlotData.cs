/*
 * Serializable ZendaRaObject row pairing an id with an integer initOwn.
 */
using System;
using UnityEngine;

namespace ZendaRa{
    [Serializable]
    public class EmbattleUnlockSlotData : ZendaRaObject {
        public string id;
        public int initOwn;
    }
}
