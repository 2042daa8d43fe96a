/*
 * Holds attack, damage-box, projectile and buff rows edited as lists. Init builds an id lookup for
 * each list, and the lookups stay null until Init runs.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 攻击、伤害盒、投射物、Buff数据
    /// </summary>
    [Serializable]
    public class AttackDataConfig
    {
        [HideInInspector]
        public Dictionary<string, AttackData> attackDataDictionary;

        [HideInInspector]
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

        [HideInInspector]
        public Dictionary<string, ProjectileData> projectileDataDictionary;

        [HideInInspector]
        public Dictionary<string, BuffData> buffDataDictionary;

        /// <summary>
        /// Rows added or removed after Init reach the dictionaries only after another Init call.
        /// </summary>
        public List<AttackData> attackDataList;

        public List<DamageBoxData> damageBoxDataList;

        public List<ProjectileData> projectileDataList;

        public List<BuffData> buffDataList;

        /// <summary>
        /// Each attack loads or creates its save first; the dictionaries hold the same instances
        /// as the lists.
        /// </summary>
        public void Init()
        {
            foreach (var item in attackDataList)
            {
                item.Init();
            }

            // ToDictionary throws on a duplicate or null id. Init then stops partway and leaves
            // the remaining dictionaries null.
            this.attackDataDictionary = this.attackDataList.ToDictionary(ad => ad.id, ad => ad);
            this.damageBoxDataDictionary = this.damageBoxDataList.ToDictionary(db => db.id, db => db);
            this.projectileDataDictionary = this.projectileDataList.ToDictionary(pd => pd.id, pd => pd);
            this.buffDataDictionary = this.buffDataList.ToDictionary(bd => bd.id, bd => bd);
        }
    }
}
