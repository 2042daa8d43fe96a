/*
 * Carries the DamageBox that caused a hit to the damaged hurt box, with the body part, bone name,
 * projectile data and causer velocity as settable extras.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    /// <summary>
    /// 击中的传递参数
    /// </summary>
    public class DamageInfo
    {
        DamageBox damageBox;
        public DamageBox DamageBox { get { return damageBox; } }
        public virtual CharacterPart CharacterPart { get; set; }
        public virtual string BoneName { get; set; }
        public virtual ProjectileData ProjectileData { get; set; }

        public virtual Vector3 damageCauserVelocity { get; set; } //发射物速度

        public DamageInfo(DamageBox damageBox, Vector3 causerVelocity, ProjectileData projectileData)
        {
            this.damageBox = damageBox;
            this.damageCauserVelocity = causerVelocity;
            this.ProjectileData = projectileData;
        }

        /// <summary>
        /// Leaves velocity, projectile data, bone name and part at their defaults; DamageBox.Update
        /// sets CharacterPart itself.
        /// </summary>
        public DamageInfo(DamageBox damageBox)
        {
            this.damageBox = damageBox;
        }

    }
}
