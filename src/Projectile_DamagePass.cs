/*
 * Drives a projectile that deals damage to every eligible character it passes through and, when
 * configured, to the ground. Each trigger contact goes through OnTriggerEnter2D. Ground contact
 * sets touchGround, which stops the FixedUpdate rotation, and may detonate. A character contact is
 * de-duplicated through the inherited targetHashSet, filtered by the team and target-type flags in
 * projectileData, then detonated. Detonation splits projectileData.damageBoxs and hands the pieces
 * to the inherited LauchDamageBox coroutine. A character hit does not return the object to the
 * pool, so the projectile keeps flying and can hit more characters.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaRa;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using System.Linq;


public class Projectile_DamagePass : Projectile_Wiard
{
    /// <summary>
    /// Pairs a renderer with the sorting order it had when captured, so ChangeSortingOrder can
    /// always offset from that baseline and repeated calls do not stack.
    /// </summary>
    private class SpriteRendererConfig
    {
        public SpriteRenderer SpriteRenderer;
        public int InitSortingOrder;
    }

    private class ParticleSystemRendererConfig
    {
        public ParticleSystemRenderer ParticleSystemRenderer;
        public int InitSortingOrder;
    }

    /// <summary>
    /// Both arrays stay null until GetAllSpriteRendererAndParticleRenderer runs, and the sorting
    /// methods below index into them without a null check.
    /// </summary>
    private SpriteRendererConfig[] spriteRendererConfig;
    private ParticleSystemRendererConfig[] particleSystemRendererConfig;


    public override void Init(ProjectileData projectileData, Character parent, Character target, Vector3 targetPosition, string attackDataId)
    {
        base.Init(projectileData, parent, target, targetPosition, attackDataId);
    }

    //弹道粒子修改 ----隐藏
    void HideAllParticle()
    {
        // Walks the children of the first child's first child, so the prefab must have at least
        // two nested levels under this transform or GetChild throws.
        for (int i = 0; i < this.transform.GetChild(0).GetChild(0).childCount; i++)
            this.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
    }
    //弹道粒子修改----显示
    void ShowAllParticle()
    {
        for (int i = 0; i < this.transform.GetChild(0).GetChild(0).childCount; i++)
            this.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
    }

    void Update()
    {
        // liveTime grows by scaled frame time, so a change to Time.timeScale also changes how fast
        // it grows.
        liveTime += Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        // Ground contact is handled apart from characters: it only marks touchGround and, if
        // configured, detonates at the ground.
        if (collider.gameObject.layer == groundLayerId)
        {

            touchGround = true;

            if (projectileData.bombTouchGround == true)
            {
                LaunchDamageBoxOrProjectile(collider);
                if (!isPooled)
                {
                    ResourceManager.Instance.ReturnObjectToPool(gameObject);
                    // The hit set is cleared two frame-lengths later through Invoke, not at once,
                    // and only on the path that returns the object to the pool here.
                    Invoke("ClearHashSet", Time.deltaTime * 2);
                }
                targetHashSet.Clear();
            }


        }
        else
        {
            Character hitCharacter = null;
            // Colliders without a Character, and dead characters, are ignored before anything is
            // recorded.
            if ((hitCharacter = collider.GetCharacter()) == null)
            {
                return;
            }
            if (hitCharacter.IsDead == true)
            {
                return;
            }

            //检测是否已被弹道击中
            int damagedTargetId = collider.GetCharacter().InstanceId;
            // A character id is added before the team and type filters run, so a character that is
            // filtered out is also skipped on later contacts until targetHashSet is cleared.
            if (targetHashSet.Contains(damagedTargetId))
            {
                return;
            }
            //记录这些目标
            targetHashSet.Add(damagedTargetId);

            #region 处理
            // With ToSelf set, only the owning character passes, whatever the other flags say.
            if (((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0) && hitCharacter != character)
            {
                return;
            }
            // Here a flag that is clear rejects: if ToAllOpponent is missing, any character on
            // another team is dropped; if ToAllTeammate is missing, any character on the owner's
            // team is dropped.
            if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0) && (hitCharacter.TeamType != character.TeamType))
            {
                return;
            }
            if (((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) && (hitCharacter.TeamType == character.TeamType))
            {
                return;
            }

            // Same pattern for the target's kind: a Ground, Sky or Building character passes only
            // if the matching AttackTargetType flag is set.
            if (((projectileData.attackTargetType & AttackTargetType.ToGround) == 0) && (hitCharacter.CharacterData.selfType == CharacterType.Ground))
            {
                return;
            }
            if (((projectileData.attackTargetType & AttackTargetType.ToSky) == 0) && (hitCharacter.CharacterData.selfType == CharacterType.Sky))
            {
                return;
            }
            if (((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0) && (hitCharacter.CharacterData.selfType == CharacterType.Building))
            {
                return;
            }

            //特殊情况，玩家的武将不能打自己的基地
            if (character.IsLeaderPlayer && hitCharacter.IsBase)
            {
                return;
            }

            // Detonates without pooling the object, so the projectile continues through this
            // character.
            LaunchDamageBoxOrProjectile(collider);
            #endregion
        }
    }

    private void ClearHashSet()
    {
        // Clears the damage record kept by the base class, which is separate from targetHashSet,
        // the contact de-duplication set.
        TargetDamagedHashSet.Clear();
    }

    /// <summary>
    /// 获取所有 Spirte Renderer 和 Particle Renderer
    /// </summary>
    private void GetAllSpriteRendererAndParticleRenderer()
    {
        // Both component searches include this object and all its descendants, and the orders they
        // read are the baselines for later sorting changes.
        var sprites = GetComponentsInChildren<SpriteRenderer>();
        spriteRendererConfig = new SpriteRendererConfig[sprites.Length];
        {
            var particleSystemRenderers = GetComponentsInChildren<ParticleSystemRenderer>();
            particleSystemRendererConfig = new ParticleSystemRendererConfig[particleSystemRenderers.Length];

            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i] = new SpriteRendererConfig();
                spriteRendererConfig[i].SpriteRenderer = sprites[i];
                spriteRendererConfig[i].InitSortingOrder = sprites[i].sortingOrder;
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i] = new ParticleSystemRendererConfig();
                particleSystemRendererConfig[i].ParticleSystemRenderer = particleSystemRenderers[i];
                particleSystemRendererConfig[i].InitSortingOrder = particleSystemRenderers[i].sortingOrder;
            }
        }
    }

    //没用上
    private void SetAllSpriteRendererAndParticleRendererSortingLayer()
    {
        for (int i = 0; i < spriteRendererConfig.Length; i++)
            spriteRendererConfig[i].SpriteRenderer.sortingLayerName = "Character";
        for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            particleSystemRendererConfig[i].ParticleSystemRenderer.sortingLayerName = "Character";

    }
    /// <summary>
    /// 改变排序值
    /// </summary>
    private void ChangeSortingOrder(Character character, float sortingFactor)
    {
        int sort;
        if (sortingFactor < 0)
        {
            sort = character.SortingOrder + 1;
        }
        else
        {
            // Maps sortingFactor linearly onto the ground sorting range: 0.9 gives
            // groundSortingOrderMin and about 4.1 gives groundSortingOrderMax, and the int cast
            // truncates toward zero. A negative factor instead places the projectile one order
            // above the given character.
            sort = (int)(groundSortingOrderMin + (sortingFactor - 0.9f) / 3.1999998f * (groundSortingOrderMax - groundSortingOrderMin));
        }

        for (int i = 0; i < spriteRendererConfig.Length; i++)
        {
            // Adds the same offset to every renderer's captured order, so the renderers keep their
            // layering relative to one another.
            spriteRendererConfig[i].SpriteRenderer.sortingOrder = spriteRendererConfig[i].InitSortingOrder + sort;
        }

        for (int i = 0; i < particleSystemRendererConfig.Length; i++)
        {
            particleSystemRendererConfig[i].ParticleSystemRenderer.sortingOrder = particleSystemRendererConfig[i].InitSortingOrder + sort;
        }
    }

    /// <summary>
    /// Lanches the damage box or projectile.
    /// </summary>
    /// <param name="collider">Collider.</param>
    private void LaunchDamageBoxOrProjectile(Collider2D collider)
    {
        // "|"[0] is the char '|', so for example "a|b" yields the two entries "a" and "b".
        string[] damageBoxs = projectileData.damageBoxs.Split("|"[0]);
        // The coroutine is started on the framework singleton rather than on this behaviour, so
        // StopAllCoroutines in Remove does not stop it.
        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxs, AttackDataId, collider));
    }

    void FixedUpdate()
    {
        // Rotation only runs in flight; once touchGround is set the projectile keeps its last
        // angle.
        if (touchGround == false)
        {
            // WithVelocity sets the body rotation from the velocity each physics step. Random
            // spins the transform about the negative world Z axis at rotationSpeed degrees per
            // second.
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                if (hasSpecialEffect)
                {
                    // With a special effect, the first child's own local Z tilt is subtracted, so
                    // the child ends up pointing along the velocity.
                    rigidbody2D.rotation = Projectile_Wiard.CalculateAngle(rigidbody2D.velocity) - transform.GetChild(0).localRotation.eulerAngles.z;
                }
                else
                    rigidbody2D.rotation = Projectile_Wiard.CalculateAngle(rigidbody2D.velocity);
            }
            else if (projectileData.rotateType == RotateType.Random)
                transform.Rotate(-Vector3.forward * projectileData.rotationSpeed * Time.deltaTime, Space.World);
        }
    }

    private IEnumerator Remove(float duration)
    {
        // Uses the shared Yielders wait object for the given duration, so the delay is in scaled
        // time.
        yield return Yielders.GetWaitForSeconds(duration);
        if (!isPooled)
        {
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
        // StopAllCoroutines ends only coroutines started on this behaviour, including this one.
        StopAllCoroutines();
    }
}
