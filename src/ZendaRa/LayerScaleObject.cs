/*
 * Serializable pairing of a layer's root transform with a virtual distance that the inspector
 * limits to 0–1.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class LayerScaleObject
    {
        public Transform layerRoot;
        [Range(0f, 1f)]
        public float virtualDistance;
    }
}
