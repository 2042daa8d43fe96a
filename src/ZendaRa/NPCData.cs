/*
 * Serializable NPC row linking a character id to its own attack, defence and hp values, AI and
 * skin ids, and a drop package id with a drop chance.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class NPCData {
        public string Id;
        public string characterId;
        public float attack;
        public float defence;
        public float hp;
        public string aiId;
        public string skinName;
        public string dropPackageId;
        public float dropChance;

        public string characterName;
    }
}
