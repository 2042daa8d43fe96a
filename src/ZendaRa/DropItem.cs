/*
 * Serializable drop entry holding a cash type, an amount and a chance.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class DropItem {
        public string id;
        public GameCashType cashType;
        public int currency;
        public float chance;
    }
}
