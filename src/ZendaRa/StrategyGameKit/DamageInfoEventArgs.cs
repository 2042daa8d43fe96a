/*
 * Event arguments wrapping one DamageInfo, which the constructor or UpdateDamageInfoEventArgs
 * sets, so one instance can be filled again for a later hit.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfo DamageInfo { get; protected set;}
        public DamageInfoEventArgs()
        {

        }
        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
    }
}
