/*
 * Serializable settings for one attack box, loaded as data with no behaviour of its own. The
 * fields cover which targets and teams it hits, how hits are counted, its shape, offset and size,
 * and the effect to spawn with its own offset and duration. Timing fields give the delays and
 * durations for the effect, the hit, and the shift of parent and target. Further fields name an
 * optional buff and tint for the target and set the screen shake amplitude and time.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using UnityEngine;

    /// <summary>
    /// 攻击判定数据
    /// </summary>
    [Serializable]
    public class DamageBoxData
    {
        public string id;

        public float damageRate;

        public AttackTargetType attackTargetType;

        public AttackTeamType attackTeamType;

        public AttackCountType attackCountType;

        public BoxType boxType;

        //精确渲染,按比例换算数值
        public Vector3 offset;

        /// <summary>
        /// Only x and y are stored here, while offset above keeps a z component as well.
        /// </summary>
        public Vector2 boxSize;

        public string effectResourcePath;

        public bool showEffectOnlyWhenTouchGround;

        public OffsetType particleOffsetType;

        public Vector2 particleOffset;

        /// <summary>
        /// 开始播放后多少秒特效延迟播放
        /// </summary>
        public float effectDelayTime;

        /// <summary>
        /// 开始播放后多少秒攻击生效
        /// </summary>
        public float delayTime;

        /// <summary>
        /// 攻击生效持续的时长
        /// </summary>
        public float duration;

        /// <summary>
        /// 攻击生效特效持续的时长
        /// </summary>
        public float particleDuration;

        public float particleLayerFactor;

        //父物体在攻击动画开始播放多少秒的时候开始前移操作
        public float parentShiftTime;

        //父物体的前移后移的距离大小,负数为后移
        public float parentShift;

        public bool canBlastUp;

        public float blastUpHeigh;

        //命中目标后，目标除冰冻/眩晕状态，在攻击动画开始播放多少秒反向位移
        public float targetShiftTime;

        //目标反向位移的值
        public float targetShift;

        //击中目标标记后的后续特效播放效果持续时长
        public float targetHoldDuration;

        //被击中目标结算后的后续特效
        public string targetEffectResourcePath;

        //伤害生效时需要给被伤害对象加的BUFF
        public string buffId;

        //伤害生效时给被伤害对象染色
        public string toneId;

        //屏幕震动的幅度
        public float shockScreenAmplitude;

        //屏幕震动的持续时间
        public float shockScreenTime;

        public bool isPauseOnce;
    }
}
