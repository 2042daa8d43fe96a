/*
 * Buff subclass whose DoBuff override has an empty body.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Buff_Recover : Buff
    {
        protected override void DoBuff()
        {
        }
    }
}
