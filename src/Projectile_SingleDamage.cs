/*
 * Drives a projectile that is consumed by its first detonation: LaunchDamageBoxOrProjectile starts
 * the damage-box coroutine, returns the object to the pool and clears both hit sets.
 * OnTriggerEnter2D detonates on an accepted character or, when bombTouchGround is set, on ground
 * contact. With groundRemain set, ground contact also freezes the body, swaps the sprite for some
 * projectile ids and hides the particles. Character contacts pass the same de-duplication and
 * team, target-type and base filters as the other projectile kinds.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;


public class Projectile_SingleDamage : Projectile_Wiard
{
    /// <summary>
    /// Holds a renderer together with the sorting order read at capture time, which is the baseline
    /// that ChangeSortingOrder adds to.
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
    /// These stay null until GetAllSpriteRendererAndParticleRenderer runs, and both sorting methods
    /// index into them directly.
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
        // Acts on the children of the first child's first child, so it assumes that nesting exists
        // in the prefab, and GetChild throws if it does not.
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
        // Only accumulates scaled frame time here; this projectile is triggered by contact, not by
        // its age.
        liveTime += Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // A ground hit sets touchGround, which stops the FixedUpdate rotation whether or not the
        // projectile detonates.
        if (collider.gameObject.layer == groundLayerId)
        {
            touchGround = true;

            if (projectileData.bombTouchGround == true)
            {
                // LaunchDamageBoxOrProjectile itself pools the object and clears both sets, and
                // the lines that follow repeat part of that work.
                LaunchDamageBoxOrProjectile(collider);
                if (!isPooled)
                {                
                    ResourceManager.Instance.ReturnObjectToPool(gameObject);
                    Invoke("ClearHashSet", Time.deltaTime * 2);
                }
                targetHashSet.Clear();
            }
            // Sets the body to Static, which stops physics motion, so the projectile stays where
            // it landed as a visible remnant.
            if (projectileData.groundRemain == true)
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                // Only the ids "10111" and "10411" get a replacement sprite, from this.sprites[0]
                // and this.sprites[1]. Any other id keeps its flight sprite, and sprites needs at
                // least as many entries as the index used.
                switch (projectileData.id)
                {
                    case "10111":

                        GetComponentInChildren<SpriteRenderer>().sprite = this.sprites[0];
                        break;
                    case "10411":
                        GetComponentInChildren<SpriteRenderer>().sprite = this.sprites[1];

                        break;
                }
                // Hides the trail particles so that only the landed sprite shows.
                HideAllParticle();
            }


        }
        else
        {
            Character hitCharacter = null;
            // Ignores any collider that has no Character and any character that is already dead,
            // before recording anything.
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
            // The id is recorded before filtering, so a rejected character is also skipped on
            // later contacts until the set is cleared.
            if (targetHashSet.Contains(damagedTargetId))
            {
                return;
            }
            //记录这些目标
            targetHashSet.Add(damagedTargetId);

            #region 处理
            // ToSelf accepts only the owner. A clear ToAllOpponent or ToAllTeammate flag rejects
            // characters on the other team or on the owner's team.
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

            // A Ground, Sky or Building character is rejected unless the matching AttackTargetType
            // flag is set.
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

            // The first character that gets through every filter ends the projectile, because the
            // launch also returns it to the pool.
            LaunchDamageBoxOrProjectile(collider);
            #endregion
        }
    }

    /// <summary>
    /// Clears the hash set.
    /// </summary>
    private void ClearHashSet()
    {
        // Clears the base class damage record, and it is the target of the delayed Invoke in the
        // ground branch.
        TargetDamagedHashSet.Clear();
    }

    /// <summary>
    /// 获取所有 Spirte Renderer 和 Particle Renderer
    /// </summary>
    private void GetAllSpriteRendererAndParticleRenderer()
    {
        // Both searches include this object and every descendant, and each renderer's present
        // sortingOrder is stored as its baseline.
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

    /// <summary>
    /// 没用上
    /// </summary>
    private void SetAllSpriteRendererAndParticleRendererSortingLayer()
    {
        // Moves every captured renderer onto the Character sorting layer, and it requires the
        // arrays to be filled first.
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
            // Linear map onto the ground range: a factor of 0.9 gives groundSortingOrderMin and
            // about 4.1 gives groundSortingOrderMax, with the int cast truncating toward zero. A
            // negative factor instead puts the projectile one order above the given character.
            sort = (int)(groundSortingOrderMin + (sortingFactor - 0.9f) / 3.1999998f * (groundSortingOrderMax - groundSortingOrderMin));
        }

        for (int i = 0; i < spriteRendererConfig.Length; i++)
        {
            // The offset is applied to the stored baseline, so repeated calls replace the previous
            // offset rather than adding to it.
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
        // Splits on the char '|', so "a|b" gives two damage-box entries.
        string[] damageBoxs = projectileData.damageBoxs.Split("|"[0]);
        // The coroutine runs on the framework singleton, so it outlives this object's return to
        // the pool on the next line.
        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxs, AttackDataId, collider));
        //检测是否爆破
        ResourceManager.Instance.ReturnObjectToPool(gameObject);
        // Clearing both sets here lets the pooled object start its next use with no remembered
        // contacts or damage.
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
    }

    void FixedUpdate()
    {
        // Rotation stops once touchGround is set, which also leaves a landed remnant at its final
        // angle.
        if (touchGround == false)
        {
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                // With a special effect, the first child's local Z tilt is subtracted so that the
                // child faces along the velocity. Otherwise the whole body follows the velocity.
                // Random mode spins about the negative world Z axis at rotationSpeed degrees per
                // second.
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
        // Waits the duration in scaled time through the shared Yielders cache before cleaning up.
        yield return Yielders.GetWaitForSeconds(duration);
        if (!isPooled)
        {
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
        // Ends only the coroutines started on this behaviour, and damage-box coroutines on the
        // framework singleton keep running.
        StopAllCoroutines();
    }
}
