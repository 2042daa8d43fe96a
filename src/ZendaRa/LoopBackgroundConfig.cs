/*
 * Serializable settings for a looping background: one offset value and its list of layers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class LoopBackgroundConfig
    {
        public float offset;
        public List<LoopBackgroundLayerObject> loopBackgroundLayerList;
    }
}
