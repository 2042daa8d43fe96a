using System;

namespace ZendaRa
{
    /// <summary>
    /// One layer of a looping background, listed in LoopBackgroundConfig; no member is read.
    /// </summary>
    [Serializable]
    public class LoopBackgroundLayerObject
    {
    }
}
