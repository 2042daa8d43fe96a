/*
 * Serializable row of integer gold and diamond amounts under an id.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class FirstPurchaseData {
        public string id;
        public int gold;
        public int diamond;
    }
}
