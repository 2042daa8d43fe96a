/*
 * Pooled hit area for one attack. A static CreateDamageBox takes a box from the pool, places it,
 * may spawn its effect and calls Init, which picks the layers to test from the attacker's team and
 * the box's team flags, layers the effect, plays a sound and starts a timer back to the pool.
 * While alive, Update overlap-tests a circle or rectangle each frame, keeps hurt boxes that pass
 * the self, team and type filters, and damages the nearest one or all of them. targetHashSet keeps
 * each unit to one check per use; Remove empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    ///  攻击碰撞框
    /// </summary>
    public class DamageBox : PoolObject
    {
        /// <summary>
        /// Layer number compared with the hit collider's layer when an effect may only show on
        /// ground contact.
        /// </summary>
        public static int GROUND_LAYER = 8;
        /// <summary>
        /// Size of the cast and target buffers, so one cast reports at most 31 colliders.
        /// </summary>
        private const int MAX_HIT = 31;

        /// <summary>
        /// Seconds Remove waits before returning the box to the pool; copied from the data on each
        /// Init.
        /// </summary>
        protected float duration;  // 碰撞框持续时间
        /// <summary>
        /// InstanceIds of units already considered during the current use; emptied when Remove
        /// runs.
        /// </summary>
        protected HashSet<int> targetHashSet;
        protected DamageBoxData damageBoxData;
        protected Character character; // 攻击碰撞框的创建者
        ///发射的弹丸
        protected Projectile_Wiard parentProjectile = null;
        /// <summary>
        /// Renderers of the current effect and, index for index, the sorting orders they had when
        /// read; both pairs of arrays are rebuilt for each use that brings an effect.
        /// </summary>
        private ParticleSystemRenderer[] particleSystemRenderer;
        private int[] particleSystemRendererInitSortingOrder;
        private SpriteRenderer[] spriteRenderer;
        private int[] spriteRendererInitSortingOrder;
        /// <summary>
        /// Subtracting this from each initial order keeps every renderer's place relative to the
        /// others when the whole effect is moved to a new order.
        /// </summary>
        private int minSortingOrder; // 特效预制体相同显示优先级最小值

        /// <summary>
        /// Filled by the non-alloc casts in Update; slots past the returned count hold stale hits
        /// and are not read.
        /// </summary>
        protected RaycastHit2D[] raycastHit2DArray;
        /// <summary>
        /// Targets that passed the filters this frame, packed from index 0; hurtPosition holds, at
        /// the same index, the tag of the collider that was hit.
        /// </summary>
        protected CharacterHurtBox[] targetCharacterHurBoxArray;
        /// <summary>
        /// Set in Init from the attacker's team and the box's team flags; limits which colliders
        /// the casts report.
        /// </summary>
        protected int layerMask;
        private string[] hurtPosition;
        public DamageBoxData DamageBoxData { get { return damageBoxData; } }
        public Character Character { get { return character; } }
        /// <summary>
        /// When set, Update accepts only hurt boxes belonging to this character.
        /// </summary>
        public Character projectileHitCharacter { get; set; }
        /// <summary>
        /// 一次多段攻击的攻击编号
        /// </summary>
        public string AttackDataId;
        bool hasParticle = false;
        private bool hasInit = false;
        /// <summary>
        /// Read from CharacterLoader in InitBuffersAndEffect; SetParticleSortingOrder maps the
        /// layer factor into this range.
        /// </summary>
        private float groundSortingOrderMax;
        private float groundSortingOrderMin;
        /// <summary>
        /// Runs on the first Init of a pooled object, and again on each Init that brings an effect,
        /// whose renderers it reads.
        /// </summary>
        public virtual void InitBuffersAndEffect()
        {
            groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
            groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;
            // New buffers are allocated on every call, so a use with an effect also starts with an
            // empty targetHashSet.
            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            targetCharacterHurBoxArray = new CharacterHurtBox[MAX_HIT];
            hurtPosition = new string[MAX_HIT];
            targetHashSet = new HashSet<int>();
            // With no effect the renderer arrays stay null, and SetParticleSortingOrder and Update
            // skip them.
            if (damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                particleSystemRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();
                particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];
                int index = 0;
                foreach (var item in particleSystemRenderer)
                {
                    particleSystemRendererInitSortingOrder[index++] = item.sortingOrder;
                }
                spriteRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();
                spriteRendererInitSortingOrder = new int[spriteRenderer.Length];
                index = 0;
                foreach (var item in spriteRenderer)
                {
                    spriteRendererInitSortingOrder[index++] = item.sortingOrder;
                }

                // Starts at int.MaxValue so the first order seen becomes the minimum; example:
                // orders 5, 3 and 7 give 3, and the renderers keep offsets 2, 0 and 4.
                minSortingOrder = int.MaxValue;
                for (int i = 0; i < particleSystemRendererInitSortingOrder.Length; i++)
                {
                    if (particleSystemRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = particleSystemRendererInitSortingOrder[i];
                    }
                }
                for (int i = 0; i < spriteRendererInitSortingOrder.Length; i++)
                {
                    if (spriteRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = spriteRendererInitSortingOrder[i];
                    }
                }
            }
        }

        /// <summary>
        /// Set once a single-target box has dealt its hit; Update then does nothing until the next
        /// Init clears it.
        /// </summary>
        bool isUsed = false;
        DamageBoxInfo damageBoxInfo;
        /// <summary>
        /// Readies a pooled box for one use; DamageBoxEffectGameObject must already be set on
        /// damageBoxInfo, and each call starts a new Remove timer.
        /// </summary>
        public virtual void Init(DamageBoxData damageBoxData, Character parent, DamageBoxInfo damageBoxInfo)
        {
            isUsed = false;
            character = parent;
            this.damageBoxInfo = damageBoxInfo;
            projectileHitCharacter = projectileHitCharacter;
            this.damageBoxData = damageBoxData;
            // The attack id and parent projectile are taken from damageBoxInfo on each use.
            this.AttackDataId = damageBoxInfo.AttackId;
            this.parentProjectile = damageBoxInfo.ParentProjectile;
            this.duration = damageBoxData.duration;
            // The cast buffers and hash set must exist before Update first runs. The renderer
            // arrays belong to this use's effect, so they are cleared and read again for each use.
            particleSystemRenderer = null;
            spriteRenderer = null;
            // The first Init of the object allocates the buffers; later ones re-read only when
            // this use came with an effect.
            if (!hasInit || damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                InitBuffersAndEffect();
                hasInit = true;
            }
            // The if blocks below run in order, and a later match overwrites layerMask. Example: a
            // Player attacker with ToAllOpponent and ToSelf first gets Enemy and EnemyBase, then
            // the ToSelf block replaces that with Player and EnemyBase.
            if (character != null) // 攻击方如果存在
            {
                if (character.TeamType == TeamType.Player) //自己
                {
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) //只攻击敌对
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("EnemyBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //只攻击友方
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("EnemyBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0) //自己
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("EnemyBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //敌友皆攻击
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("EnemyBase");
                    }
                }

                else if (character.TeamType == TeamType.Opponent) //敌人
                {
                    // Mirror of the Player case: Player and Enemy swap, and PlayerBase takes the
                    // place of EnemyBase.
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) //只攻击敌对
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("PlayerBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //只攻击友方
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("PlayerBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0) //自己
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("PlayerBase");
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //敌友皆攻击
                    {
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("PlayerBase");
                    }
                }
            }
            else
            {
                // With no attacker the masks are the same as in the Player case.
                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) //只攻击敌对
                {
                    layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("EnemyBase");
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //只攻击友方
                {
                    layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("EnemyBase");
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0) //自己
                {
                    layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("EnemyBase");
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0) //敌友皆攻击
                {
                    layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("EnemyBase");
                }
            }

            // Uses the renderers just read, so this must follow InitBuffersAndEffect.
            SetParticleSortingOrder(damageBoxData.particleLayerFactor);
            AudioManager.Instance.PlayTone(damageBoxData.toneId);
            StartCoroutine(Remove());
        }
        /// <summary>
        /// Waits duration seconds, hands the object back to the pool unless the inherited isPooled
        /// flag says it already is there, then empties targetHashSet so a later use can hit the
        /// same units again.
        /// </summary>
        IEnumerator Remove()
        {
            yield return Yielders.GetWaitForSeconds(duration);
            if (!isPooled)
                ResourceManager.Instance.ReturnObjectToPool(gameObject);
            targetHashSet.Clear();
        }

        /// <summary>
        /// Moves every effect renderer to the Character layer and, for a factor of 0 or more, maps
        /// the factor linearly into the ground sorting range and adds the renderer's offset from
        /// minSortingOrder. Example: min 0, max 320, factor 2.5 gives 1.6 / 3.1999998 × 320 ≈ 160,
        /// so a renderer 2 above the minimum gets 162. A factor of 0.9 lands on the minimum; a
        /// negative factor changes only the layer name.
        /// </summary>
        private void SetParticleSortingOrder(float sortingFactor)
        {
            if (particleSystemRenderer != null)
            {
                for (int i = 0; i < particleSystemRenderer.Length; i++)
                {
                    particleSystemRenderer[i].sortingLayerName = "Character";
                    // Tests the data's factor, which is the same value Init passes in as
                    // sortingFactor.
                    if (damageBoxData.particleLayerFactor >= 0)
                        particleSystemRenderer[i].sortingOrder = (int)(groundSortingOrderMin +
                            (sortingFactor - 0.9f) / 3.1999998f *
                            (groundSortingOrderMax - groundSortingOrderMin) + (particleSystemRendererInitSortingOrder[i] - minSortingOrder));
                }
            }
            if (spriteRenderer != null)
            {
                for (int i = 0; i < spriteRenderer.Length; i++)
                {
                    spriteRenderer[i].sortingLayerName = "Character";
                    if (damageBoxData.particleLayerFactor >= 0)
                        spriteRenderer[i].sortingOrder = (int)(groundSortingOrderMin +
                            (sortingFactor - 0.9f) / 3.1999998f *
                            (groundSortingOrderMax - groundSortingOrderMin) + (spriteRendererInitSortingOrder[i] - minSortingOrder));
                }
            }
        }

        /// <summary>
        /// Runs every frame while the box is active: an overlap test, then filtering, then damage.
        /// In One mode it stops after the first hit through isUsed; in All mode it keeps testing,
        /// and targetHashSet makes sure each unit is handled only once per use.
        /// </summary>
        void Update()
        {
            if (isUsed)
                return;
            int hitNum = 0;
            switch (damageBoxData.boxType)
            {
                case BoxType.Circle:
                    // A zero direction and zero distance turn the cast into an overlap test at the
                    // box's position; the circle's radius is half of boxSize.x.
                    hitNum = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize.x / 2f, Vector2.zero, raycastHit2DArray, 0f, layerMask);
                    break;

                case BoxType.Square:
                    // The rectangle is turned by the angle in damageBoxInfo, not by the object's
                    // rotation.
                    hitNum = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize, damageBoxInfo.angle, Vector2.zero, raycastHit2DArray, 0f, layerMask);
                    break;
            }

            // No collider on the masked layers, or a boxType with no case above, ends the frame
            // here.
            if (hitNum <= 0)
                return;
            int targetCount = 0;
            int instanceId = 0;
            for (int i = 0; i < hitNum; i++)
            {
                // Searches from the hit collider upward, so a collider on a child object still
                // resolves to the unit's hurt box.
                CharacterHurtBox hurtBox = raycastHit2DArray[i].collider.transform.GetComponentInParent<CharacterHurtBox>();
                if (hurtBox == null)
                    continue;
                // A box tied to a projectile's hit on one character ignores every other unit.
                if (projectileHitCharacter != null && projectileHitCharacter != hurtBox.Character)
                    continue;
                if (hurtBox.Character.IsLeaderPlayer) //无敌
                    continue;
                instanceId = hurtBox.Character.InstanceId;
                // An already-handled unit (or a second collider of one) is skipped.
                if (targetHashSet.Contains(instanceId))
                    continue;
                // The id is recorded before the filters below, so a unit that is rejected is also
                // not tested again in later frames of this use.
                targetHashSet.Add(instanceId);

                //有攻击自身，上边无敌判断已经判断不可攻击目标，自己一定可以攻击
                if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0 && hurtBox.Character == character)
                {
                    // The attacker itself is taken without the team and type checks, which the
                    // continue below skips.
                    targetCharacterHurBoxArray[targetCount] = hurtBox;
                    hurtPosition[targetCount] = raycastHit2DArray[i].collider.gameObject.tag;
                    ++targetCount;
                    continue;
                }

                //有攻击其他人或角色阵营不一样，同樣阵营但是不攻击其他人
                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 || hurtBox.Character.TeamType == character.TeamType)
                {
                    //有攻击其他人或角色阵营一样
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0 || hurtBox.Character.TeamType != character.TeamType)
                    {
                        //有地面攻击或目标不是地面目标
                        if ((damageBoxData.attackTargetType & AttackTargetType.ToGround) != 0 || hurtBox.Character.CharacterData.selfType != CharacterType.Ground)
                        {
                            //有浮空攻击或目标不是浮空目标
                            if ((damageBoxData.attackTargetType & AttackTargetType.ToSky) != 0 || hurtBox.Character.CharacterData.selfType != CharacterType.Sky)
                            {
                                //有建筑攻击或目标不是建筑
                                if ((damageBoxData.attackTargetType & AttackTargetType.ToBuilding) != 0 || hurtBox.Character.CharacterData.selfType != CharacterType.Building)
                                {
                                    // Reaching here means an opponent needed ToAllOpponent, a
                                    // teammate needed ToAllTeammate, and a Ground, Sky or Building
                                    // unit needed the matching ToGround, ToSky or ToBuilding flag.
                                    // Example: ToAllOpponent with ToGround accepts an enemy ground
                                    // unit but neither a teammate nor an enemy sky unit. A leader
                                    // player's box still skips bases.
                                    if (character.IsLeaderPlayer && hurtBox.Character.IsBase)
                                        continue;
                                    // Kept targets are packed from index 0 together with the tag
                                    // of the collider that was hit.
                                    targetCharacterHurBoxArray[targetCount] = hurtBox;
                                    hurtPosition[targetCount] = raycastHit2DArray[i].collider.gameObject.tag;
                                    ++targetCount;
                                }
                            }
                        }
                    }
                }
            }

            // Every candidate was filtered out, so nothing is damaged this frame.
            if (targetCount <= 0)
                return;

            // One DamageInfo serves every target of this frame; its CharacterPart is set again
            // before each Damage call.
            DamageInfo damageInfo = new DamageInfo(this);

            switch (damageBoxData.attackCountType)
            {
                case AttackCountType.One:
                    {
                        // Nearest means the smallest horizontal distance from the attacker; height
                        // is ignored.
                        float minDiff = float.MaxValue;
                        // 计算最近对象
                        float charPositionX = character.transform.position.x;
                        for (int i = 0; i < targetCount; i++)
                        {
                            float diff = Mathf.Abs(charPositionX - targetCharacterHurBoxArray[i].transform.position.x);
                            if (minDiff > diff)
                            {
                                minDiff = diff;
                            }
                        }
                        //将最近的目标放到数组前边
                        int arrayHeadIndex = 0;
                        // Targets within 0.03 of the nearest distance count as tied. Example:
                        // attacker at x 0 and targets at 1.00, 1.02 and 2.00 give minDiff 1.00;
                        // the first two are moved to the front, arrayHeadIndex ends at 2, and the
                        // third is dropped.
                        float tieTolerance = 0.03f;
                        for (int i = 0; i < targetCount; i++)
                        {
                            if (Mathf.Abs(Mathf.Abs(charPositionX - targetCharacterHurBoxArray[i].transform.position.x) - minDiff) < tieTolerance)
                            {
                                // Compacts the near-tied targets and their hit tags to the
                                // front of the buffers.
                                hurtPosition[arrayHeadIndex] = hurtPosition[i];
                                targetCharacterHurBoxArray[arrayHeadIndex++] = targetCharacterHurBoxArray[i];
                            }
                        }
                        //计算最高级最靠近角色前方的对象 前提两个近距离的对象要在一条直线上
                        int largestSortingOrder = int.MinValue;
                        // Among the tied targets the highest Character.SortingOrder wins; with
                        // equal orders the earliest one stays, since the comparison is strict.
                        int priorityIndex = -1;
                        for (int i = 0; i < arrayHeadIndex; i++)
                        {
                            int sortingOrder = targetCharacterHurBoxArray[i].Character.SortingOrder;
                            if (largestSortingOrder < sortingOrder)
                            {
                                largestSortingOrder = sortingOrder;
                                priorityIndex = i;
                            }
                        }
                        // Stays -1 only if every tied order equals int.MinValue; then nothing is
                        // hit and the box stays active.
                        if (priorityIndex != -1)
                        {
                            // A Head tag marks a head hit; any other tag counts as Body.
                            switch (hurtPosition[priorityIndex])
                            {
                                case "Head":
                                    {
                                        targetCharacterHurBoxArray[priorityIndex].hurtPosition = CharacterPart.Head;
                                        break;
                                    }

                                case "Body":
                                    {
                                        targetCharacterHurBoxArray[priorityIndex].hurtPosition = CharacterPart.Body;
                                        break;
                                    }
                                default:
                                    targetCharacterHurBoxArray[priorityIndex].hurtPosition = CharacterPart.Body;
                                    break;
                            }
                            damageInfo.CharacterPart = targetCharacterHurBoxArray[priorityIndex].hurtPosition;
                            // A dead target gets no damage, pause or effect layering, but the
                            // camera shake and isUsed below still apply.
                            if (!targetCharacterHurBoxArray[priorityIndex].Character.IsDead)
                            {
                                if (damageBoxData.isPauseOnce)
                                {
                                    character.AnimationBridge.AnimationStuck(1);
                                }
                                // A projectile damages each unit once across all of its boxes,
                                // through the id set it owns.
                                if (parentProjectile != null)
                                {
                                    if (!parentProjectile.TargetDamagedHashSet.Contains(targetCharacterHurBoxArray[priorityIndex].Character.InstanceId))
                                    {
                                        parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurBoxArray[priorityIndex].Character.InstanceId);
                                        targetCharacterHurBoxArray[priorityIndex].Damage(damageInfo);
                                    }
                                }
                                else
                                    targetCharacterHurBoxArray[priorityIndex].Damage(damageInfo);
                                // Puts the effect one order above the target's first skeleton
                                // renderer, keeping each renderer's offset from minSortingOrder.
                                if (particleSystemRenderer != null)
                                {
                                    for (int i = 0; i < particleSystemRenderer.Length; i++)
                                    {
                                        particleSystemRenderer[i].sortingOrder = targetCharacterHurBoxArray[priorityIndex].Character.SkeletonMesRender[0].sortingOrder + 1 + (particleSystemRendererInitSortingOrder[i] - minSortingOrder);
                                    }
                                }
                                if (spriteRenderer != null)
                                {
                                    for (int i = 0; i < spriteRenderer.Length; i++)
                                    {
                                        spriteRenderer[i].sortingOrder = targetCharacterHurBoxArray[priorityIndex].Character.SkeletonMesRender[0].sortingOrder + 1 + (spriteRendererInitSortingOrder[i] - minSortingOrder);
                                    }
                                }
                            }
                            // Shake needs both a positive time and a positive amplitude; the event
                            // carries only the data id.
                            if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
                                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CAMERA_SHAKE, character, new CameraShakeEventArgs(damageBoxData.id));
                            // Ends hitting for the rest of this use.
                            isUsed = true;
                            return;
                        }
                        // Reached only when no target was chosen.
                        break;
                    }
                case AttackCountType.All:
                    {
                        for (int i = 0; i < targetCount; i++)
                        {
                            // Only Head and Body tags change hurtPosition; any other tag leaves
                            // the value the hurt box already had.
                            switch (hurtPosition[i])
                            {
                                case "Head":
                                    {
                                        targetCharacterHurBoxArray[i].hurtPosition = CharacterPart.Head;
                                        break;
                                    }

                                case "Body":
                                    {
                                        targetCharacterHurBoxArray[i].hurtPosition = CharacterPart.Body;
                                        break;
                                    }
                            }
                            damageInfo.CharacterPart = targetCharacterHurBoxArray[i].hurtPosition;
                            if (!targetCharacterHurBoxArray[i].Character.IsDead)
                            {
                                if (parentProjectile != null)
                                {
                                    if (!parentProjectile.TargetDamagedHashSet.Contains(targetCharacterHurBoxArray[i].Character.InstanceId))
                                    {
                                        parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurBoxArray[i].Character.InstanceId);
                                        targetCharacterHurBoxArray[i].Damage(damageInfo);
                                    }
                                }
                                else
                                    targetCharacterHurBoxArray[i].Damage(damageInfo);
                            }
                        }

                        // Starts at 0, so the effect layering below always has a valid target.
                        int priorityIndex = 0;
                        int largestSortingOrder = int.MinValue;
                        // 怪物优先级排列
                        for (int i = 0; i < targetCount; i++)
                        {
                            int sortingOrder = targetCharacterHurBoxArray[i].Character.SortingOrder;
                            if (largestSortingOrder < sortingOrder)
                            {
                                largestSortingOrder = sortingOrder;
                                priorityIndex = i;
                            }
                        }
                        // Here every renderer is set to the top target's first skeleton order plus
                        // 1, without the per-renderer offsets that the One case keeps.
                        if (particleSystemRenderer != null)
                        {
                            for (int i = 0; i < particleSystemRenderer.Length; i++)
                            {
                                particleSystemRenderer[i].sortingOrder = targetCharacterHurBoxArray[priorityIndex].Character.SkeletonMesRender[0].sortingOrder + 1;
                            }
                        }
                        if (spriteRenderer != null)
                        {
                            for (int i = 0; i < spriteRenderer.Length; i++)
                            {
                                spriteRenderer[i].sortingOrder = targetCharacterHurBoxArray[priorityIndex].Character.SkeletonMesRender[0].sortingOrder + 1;
                            }
                        }
                        // The pause count is the number of targets kept this frame, dead ones
                        // included.
                        if (damageBoxData.isPauseOnce)
                        {
                            character.AnimationBridge.AnimationStuck(targetCount);
                        }
                        if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
                            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CAMERA_SHAKE, character, new CameraShakeEventArgs(damageBoxData.id));
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据伤害范围边框创建伤害边框
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            // Every box made through this overload shares the pool key damage_box; when the pool
            // returns nothing, no box is made.
            GameObject gameObject = ResourceManager.Instance.GetObjectFromPool("damage_box", true, 5, typeof(DamageBox), true);
            if (gameObject != null)
            {
                if (character != null)
                {
                    // A box from a projectile starts at the projectile's position and rotation,
                    // otherwise at the attacker's with no rotation. The x offset is mirrored by
                    // FacingDirection: an offset.x of 0.5 while facing -1 puts the box 0.5 to the
                    // left. With no attacker the pooled object keeps its last transform.
                    if (damageBoxInfo.ParentProjectile != null)
                    {
                        gameObject.transform.position = damageBoxInfo.ParentProjectile.transform.position + new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                        gameObject.transform.rotation = damageBoxInfo.ParentProjectile.transform.rotation;
                    }
                    else
                    {
                        gameObject.transform.position = character.transform.position + new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                        gameObject.transform.rotation = Quaternion.identity;
                    }
                }
                // 设置特效
                GameObject particle = null;
                DamageBox damageBox = gameObject.GetComponent<DamageBox>();
                // An effect path of -1 means no effect; particle then stays null and Init reads no
                // renderers.
                if (damageBoxData.effectResourcePath.Equals("-1"))
                {
                    damageBox.hasParticle = false;
                }
                else
                {
                    damageBox.hasParticle = true;
                    // Such an effect only spawns when damageBoxInfo's collider is on GROUND_LAYER;
                    // otherwise the box works without one.
                    if (damageBoxData.showEffectOnlyWhenTouchGround)
                    {
                        if (damageBoxInfo.Collider2D != null && damageBoxInfo.Collider2D.gameObject.layer == GROUND_LAYER)
                        {
                            Vector3 particleOffset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);
                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, particleOffset + gameObject.transform.position, null, character.FacingDirection, false, damageBoxData.particleDuration);
                        }
                    }
                    else
                    {
                        if (damageBoxData.particleOffsetType == OffsetType.World)
                        {
                            Vector3 particleOffset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);
                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, particleOffset + gameObject.transform.position, null, character.FacingDirection, false, damageBoxData.particleDuration);
                        }
                        else
                        {
                            // Local offsets are turned by the box's z rotation: x' = x·cos − y·sin
                            // and y' = x·sin + y·cos. Example: at 90 degrees an offset of (1, 0)
                            // becomes about (0, 1).
                            Vector3 particleOffset = new Vector3(damageBoxData.particleOffset.x * Mathf.Cos(gameObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) - damageBoxData.particleOffset.y * Mathf.Sin(gameObject.transform.rotation.eulerAngles.z * Mathf.PI / 180),
                                damageBoxData.particleOffset.x * Mathf.Sin(gameObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) + damageBoxData.particleOffset.y * Mathf.Cos(gameObject.transform.rotation.eulerAngles.z * Mathf.PI / 180), 0);
                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, gameObject.transform.rotation, particleOffset + gameObject.transform.position, null, character.FacingDirection, false, damageBoxData.particleDuration);
                        }
                    }
                }

                // Must be set before Init, since InitBuffersAndEffect reads the renderers from
                // this object.
                damageBoxInfo.DamageBoxEffectGameObject = particle;
                damageBox.Init(damageBoxData, character, damageBoxInfo);
            }

        }

        /// <summary>
        /// 根据伤害范围边框，位置创建伤害边框
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Vector3 position, DamageBoxInfo damageBoxInfo)
        {
            // This overload pools per data id, fixes the facing at 1, uses no rotation and only
            // world offsets, and passes FightSceneManager's MainPlayer to Init as the attacker.
            GameObject gameObject = ResourceManager.Instance.GetObjectFromPool("DamageBox/" + damageBoxData.id, true, 2, typeof(DamageBox), true);
            if (gameObject != null)
            {

                gameObject.transform.position = position + new Vector3(1 * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                gameObject.transform.rotation = Quaternion.identity;
                // 设置特效
                GameObject particle = null;
                DamageBox damageBox = gameObject.GetComponent<DamageBox>();
                if (damageBoxData.effectResourcePath.Equals("-1"))
                {
                    damageBox.hasParticle = false;
                }
                else
                {
                    damageBox.hasParticle = true;
                    if (damageBoxData.showEffectOnlyWhenTouchGround)
                    {
                        if (damageBoxInfo.Collider2D != null && damageBoxInfo.Collider2D.gameObject.layer == GROUND_LAYER)
                        {
                            Vector3 particleOffset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);
                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, particleOffset + gameObject.transform.position, null, 1, false, damageBoxData.particleDuration);
                        }
                    }
                    else
                    {
                        Vector3 particleOffset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);
                        particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, particleOffset + gameObject.transform.position, null, 1, false, damageBoxData.particleDuration);
                    }
                }

                damageBoxInfo.DamageBoxEffectGameObject = particle;
                damageBox.Init(damageBoxData, FightSceneManager.Instance.MainPlayer, damageBoxInfo);
            }
        }
    }
}
