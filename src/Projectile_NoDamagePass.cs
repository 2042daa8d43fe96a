/*
 * Drives a projectile that detonates by height rather than by contact. Update fires the damage
 * boxes and returns the object to the pool once the projectile has been alive over 0.2 seconds and
 * has dropped below a reference height. That reference is the target's BlastUp_baseY while the
 * target moves under BlastUpMovement_Common, otherwise the target's own y, or targetPosition.y
 * when there is no target. OnTriggerEnter2D runs the same team and target-type filters as the
 * other projectile kinds but launches nothing, so a contact only adds an id to targetHashSet.
 * FixedUpdate keeps the projectile turned while touchGround is false.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using ZendaRa;

public class Projectile_NoDamagePass : Projectile_Wiard
{
    /// <summary>
    /// Keeps a renderer with the sorting order read at capture time, so that ChangeSortingOrder can
    /// apply an offset from that baseline.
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
    /// These arrays stay null until GetAllSpriteRendererAndParticleRenderer fills them, and both
    /// sorting methods depend on that call having happened.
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
        // Toggles every child of the first child's first child, so the prefab needs that two-level
        // nesting under this transform.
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
        
        // liveTime drives the 0.2 second guard below, and it counts in scaled time.
        liveTime += Time.deltaTime;

        // With a target set, the detonation height follows the target each frame, so a moving
        // target shifts the trigger point.
        if (target != null)
        {
            //防止升天战术威力范围检测问题
            if (target.CurrentMovement is BlastUpMovement_Common)
            {
                // While the target is being blasted upward, its own y is above the ground, so the
                // stored BlastUp_baseY is used as the threshold instead. The 0.2 second guard
                // keeps a projectile that starts below the threshold from detonating at once.
                if (transform.position.y < target.BlastUp_baseY && liveTime > 0.2f)
                {
                     string[] damageBoxs = projectileData.damageBoxs.Split("|"[0]);
                     // groundCollider2D is passed as the contact collider because no real contact
                     // took place.
                     ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxs, AttackDataId, groundCollider2D));
                      //检测是否爆破
                        ResourceManager.Instance.ReturnObjectToPool(gameObject);
                        targetHashSet.Clear();
                        TargetDamagedHashSet.Clear();
                }
                // Returning here skips the ordinary target-height check during the blast-up
                // movement, even while the projectile is still above BlastUp_baseY.
                return;
            }
            // Example: a target standing at y = 1 triggers detonation on the first frame after 0.2
            // seconds in which the projectile's y is below 1.
            if (transform.position.y < target.transform.position.y && liveTime > 0.2f)
            {
                 string[] damageBoxs = projectileData.damageBoxs.Split("|"[0]);
                  // The coroutine is owned by the framework singleton, so pooling this object or
                  // calling StopAllCoroutines here does not cut it short.
                  ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxs, AttackDataId, groundCollider2D));
                  //检测是否爆破
                    ResourceManager.Instance.ReturnObjectToPool(gameObject);
                    targetHashSet.Clear();
                    TargetDamagedHashSet.Clear();
            }
        }
        else
        {
            // Without a target, the fixed targetPosition chosen at Init gives the height, so the
            // projectile detonates where it was aimed even if no one is there.
            if (transform.position.y < targetPosition.y && liveTime > 0.2f)
            {
                string[] damageBoxs = projectileData.damageBoxs.Split("|"[0]);
                  // Clears both the contact set and the base class damage record, so the pooled
                  // object starts its next use with no remembered targets.
                  ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxs, AttackDataId, groundCollider2D));
                  //检测是否爆破
                        ResourceManager.Instance.ReturnObjectToPool(gameObject);
                        targetHashSet.Clear();
                        TargetDamagedHashSet.Clear();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        Character hitCharacter = null;
        // Characterless colliders and dead characters leave no record.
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
        // The id is stored before filtering, so a character that fails the filters is still
        // skipped on any later contact.
        if (targetHashSet.Contains(damagedTargetId))
        {
            return;
        }
        //记录这些目标
        targetHashSet.Add(damagedTargetId);

        #region 处理
        // ToSelf restricts acceptance to the owner. A clear ToAllOpponent or ToAllTeammate flag
        // rejects characters from the other team or the owner's team, respectively.
        if (((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0) && hitCharacter != character)
        {
            return;
        }
        if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0) && (hitCharacter.TeamType != character.TeamType))
        {
            return;
        }
        if (((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) && (hitCharacter.TeamType == character.TeamType))
        {
            return;
        }

        // Each character kind, Ground, Sky or Building, is rejected unless its matching
        // AttackTargetType flag is set.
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
        // A leader player's projectile rejects any base. This is the last filter, and no action
        // follows it.
        if (character.IsLeaderPlayer)
        {
            if (hitCharacter.IsBase)
                return;
        }
        #endregion
    }

    private void ClearHashSet()
    {
        // Clears only the base class damage record, not targetHashSet.
        TargetDamagedHashSet.Clear();
    }

    /// <summary>
    /// 获取所有 Spirte Renderer 和 Particle Renderer
    /// </summary>
    private void GetAllSpriteRendererAndParticleRenderer()
    {
        // Both searches cover this object and all its descendants, and the sortingOrder each
        // renderer has now becomes its fixed baseline.
        var sprites = GetComponentsInChildren<SpriteRenderer>();
        spriteRendererConfig = new SpriteRendererConfig[sprites.Length];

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

    /// <summary>
    /// 没用上
    /// </summary>
    private void SetAllSpriteRendererAndParticleRendererSortingLayer()
    {
        // Sets every captured renderer to the Character sorting layer, which requires the arrays
        // to be filled first.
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
            // Linear map from sortingFactor onto the ground range: 0.9 gives
            // groundSortingOrderMin, about 4.1 gives groundSortingOrderMax, and the int cast
            // truncates. A negative factor instead puts the projectile one order above the given
            // character.
            sort = (int)(groundSortingOrderMin + (sortingFactor - 0.9f) / 3.1999998f * (groundSortingOrderMax - groundSortingOrderMin));
        }

        for (int i = 0; i < spriteRendererConfig.Length; i++)
        {
            // Offsets are added to the captured baseline rather than to the current order, so
            // calling this again with the same input gives the same result.
            spriteRendererConfig[i].SpriteRenderer.sortingOrder = spriteRendererConfig[i].InitSortingOrder + sort;
        }

        for (int i = 0; i < particleSystemRendererConfig.Length; i++)
        {
            particleSystemRendererConfig[i].ParticleSystemRenderer.sortingOrder = particleSystemRendererConfig[i].InitSortingOrder + sort;
        }
    }

  
    void FixedUpdate()
    {
        // touchGround is read here, but it is only ever set by the base class, so the projectile
        // turns for as long as that flag stays false.
        if (touchGround == false)
        {
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                // With a special effect, the first child's local Z tilt is subtracted, so the
                // child, not the root, lines up with the velocity.
                if (hasSpecialEffect)
                    rigidbody2D.rotation = Projectile_Wiard.CalculateAngle(rigidbody2D.velocity) - transform.GetChild(0).localRotation.eulerAngles.z;
                else
                    rigidbody2D.rotation = Projectile_Wiard.CalculateAngle(rigidbody2D.velocity);
            }
            else if (projectileData.rotateType == RotateType.Random)
                transform.Rotate(-Vector3.forward * projectileData.rotationSpeed * Time.deltaTime, Space.World);
        }
    }

    private IEnumerator Remove(float duration)
    {
        // Waits for the given duration in scaled time using the shared Yielders cache, then pools
        // and clears the object only if it is not already pooled.
        yield return Yielders.GetWaitForSeconds(duration);
        if (!isPooled)
        {
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
        // Stops only the coroutines on this behaviour, and the damage-box coroutines on the
        // framework singleton are not among them.
        StopAllCoroutines();
    }
}
