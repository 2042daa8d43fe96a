/*
 * ScriptableObject base with an empty virtual Init for subclasses to override.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    public class XJScriptableObject : ScriptableObject
    {
        public virtual void Init()
        {
            
        }
    }
}
