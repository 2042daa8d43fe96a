/*
 * Serializable AI tuning row: trigger count and chance, a direction flag, a dodge distance range
 * and an animation name.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class AIData {
        public string id;
        public int triggerTimes;
        public float triggerChance;
        public bool forward;
        public float dodgeDistance_min;
        public float dodgeDistance_max;
        public string animationName;
    }
}
