/*
 * Movement subtype that tracks whether an attack is in progress and holds the list of Attack
 * entries the character can use. Attack sets the in-progress flag, and both finish methods clear
 * it. AddCD adds the same time to every entry's CurrentCD. The attack, roll, cooldown and launch
 * methods are empty hooks for subclasses, and Init, Reset, GainingControl and DoMove pass straight
 * to Movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Attacks : Movement
    {
        public const float MaxXGap = 1f;
        public const float MaxScreenBoundGap = 0.2f;

        public int AttackCount;
        //当前正在攻击
        private bool isAttacking;
        //可以使用的技能列表
        public List<Attack> AttackList;

        public int CurrentAttack { get; set; }
        public bool IsAttacking { get { return isAttacking; } }
        public int RollState { get; protected set; }

        public override void Reset()
        {
            base.Reset();
        }

        public override void GainingControl()
        {
            base.GainingControl();
        }

        /// <summary>
        /// Returns false directly instead of calling base, which also returns false.
        /// </summary>
        public override bool LosingControl()
        {
            return false;
        }

        public override Movement Init( Character character )
        {
            return base.Init( character );
        }

        public override bool DoMove()
        {
            return base.DoMove();
        }


        public virtual void Attack()
        {
            isAttacking = true;
        }

        /// <summary>
        /// Adds addTime to each entry's CurrentCD in list order: entries at 1.5 and 0 with addTime
        /// 2 become 3.5 and 2. A null AttackList throws a NullReferenceException.
        /// </summary>
        public virtual void AddCD( float addTime ) {
            for ( int i = 0; i < AttackList.Count; i++ ) {
                AttackList[i].CurrentCD += addTime;
            }
        }

        public virtual bool WantsAttack()
        {
            return false;
        }

        public virtual void FinishAttack()
        {
            isAttacking = false;
        }

        /// <summary>
        /// Here it acts the same as FinishAttack; only an override can make the two differ.
        /// </summary>
        public virtual void FinishAttackWithoutResetCD()
        {
            isAttacking = false;
        }

        protected virtual void DoAttack(AttackData attackData)
        {
        }


        protected virtual void OnBeforeAttackRoll()
        {
        }

        protected virtual void OnAfterAttackRoll()
        {
        }

        public virtual void RunCD()
        {
        }

        //发射子弹
        protected virtual IEnumerator LauchProjectile( string[] segmentArray , Character target,  Vector3 targetPosition, string attackDataId, bool worldBase=false) {

            // The coroutine ends on its first step, so starting the base version does nothing.
            yield break;
        }

        //每个战斗中创建
        protected virtual IEnumerator LauchDamageBox( string[] segmentArray , string attackDataId)
        {
            yield break;
        }

        //每个场景技能专有DamageBox
        protected virtual IEnumerator LauchDamageBox(string[] segmentArray, Vector3 targetPosition, string attackDataId)
        {
            yield break;
        }

    }

}
