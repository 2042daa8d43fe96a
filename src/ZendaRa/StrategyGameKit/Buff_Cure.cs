/*
 * Buff whose periodic DoBuff step is overridden with an empty body.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Buff_Cure : Buff
    {      
        protected override void DoBuff()
        {
        }
    }
}
