/*
 * Serializable row holding a chance, a min–max integer gold range and an image name.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class Diamond2GoldData {
        public string id;
        public float chance;
        public int goldRandomMin;
        public int goldRandomMax;
        public string goldImageName;
    }
}
