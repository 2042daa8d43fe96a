using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Puts buffs on characters: one component per buff type, named as the type (Buff_Dizzy, ...).
    /// Adding a type the character already has initializes that buff again.
    /// </summary>
    public class BuffSystem
    {
        public static BuffSystem GetInstance()
        {
            return Singleton<BuffSystem>.Instance;
        }

        public void AddSingleBuff(BuffInfo buffInfo, Character causer, Character goal)
        {
            string name = buffInfo.BuffData.buffType.ToString();
            Type type = typeof(Buff).Assembly.GetType("ZendaRa.StrategyGameKit." + name) ?? typeof(Buff).Assembly.GetType(name);
            Buff buff = (Buff)goal.GetComponent(type);
            if (buff == null)
            {
                buff = (Buff)goal.gameObject.AddComponent(type);
            }
            buff.Init(buffInfo, causer, goal);
        }

        /// <summary>
        /// Removes the buff at once, without its OnRemove.
        /// </summary>
        public void ForceRemoveSingleBuff(BuffType buffType, Character goal)
        {
            for (int i = goal.BuffList.Count - 1; i >= 0; i--)
            {
                Buff buff = goal.BuffList[i];
                if (buff.buffData.buffType == buffType)
                {
                    goal.BuffList.RemoveAt(i);
                    UnityEngine.Object.Destroy(buff);
                }
            }
        }
    }
}
