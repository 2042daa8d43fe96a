/*
 * Carries the runtime references for one active attack box: attack id, owning projectile, angle,
 * collider and effect object.
 */
namespace ZendaRa.StrategyGameKit
{
    using UnityEngine;

    /// <summary>
    /// 攻击判定类，当有目标碰撞到该物体，伤害则生效
    /// </summary>
    public class DamageBoxInfo
    {
        public string AttackId;
        public Projectile_Wiard ParentProjectile;
        public float angle;
        public Collider2D Collider2D;

        public GameObject DamageBoxEffectGameObject;

        /// <summary>
        /// Resets every reference to null but leaves angle at its last value.
        /// </summary>
        public void Clear()
        {
            this.AttackId = null;
            this.ParentProjectile = null;
            this.Collider2D = null;
            this.DamageBoxEffectGameObject = null;
        }
    }
}
