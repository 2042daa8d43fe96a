/*
 * Serializable row mapping an id to an integer value and a description.
 */
using System;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class ObjectPriceData {
        public string id;
        public int value;
        public string description;
    }
}
