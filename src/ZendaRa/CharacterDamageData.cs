/*
 * Serializable row of per-id damage rate and blast-up rate values.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class CharacterDamageData {
        public string id;
        public float damageRate;
        public float blastUpRate;
    }
}
