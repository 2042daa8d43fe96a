using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Base of the pooled projectiles. It is launched from a point toward a target position (straight
/// or along a parabola), returns to the pool once it has flown its distance, and bursts into its
/// damage boxes when a subclass says so.
/// </summary>
public class Projectile_Wiard : PoolObject
{
    /// <summary>
    /// Sprites a subclass can switch to (e.g. when the projectile lies on the ground).
    /// </summary>
    public Sprite[] sprites;

    protected ProjectileData projectileData;
    protected Character character;
    protected Character target;
    protected Vector3 targetPosition;
    protected string AttackDataId;
    protected Rigidbody2D rigidbody2D;
    protected int groundLayerId;
    protected Collider2D groundCollider2D;
    protected bool touchGround;
    protected bool hasSpecialEffect;
    protected float liveTime;
    protected int groundSortingOrderMin;
    protected int groundSortingOrderMax;
    /// <summary>
    /// Units this projectile has touched during its flight.
    /// </summary>
    protected HashSet<int> targetHashSet = new HashSet<int>();

    /// <summary>
    /// Units damaged by this projectile's damage boxes.
    /// </summary>
    public HashSet<int> TargetDamagedHashSet = new HashSet<int>();

    /// <summary>
    /// Takes the projectile of projectileData.resourcePath from the pool at position + offset and
    /// launches it.
    /// </summary>
    public static void CreateProjectile(ProjectileData projectileData, Character parent, Vector3 position, Vector2 offset, Character target, Vector3 targetPosition, string attackDataId)
    {
        GameObject projectile = ResourceManager.Instance.GetObjectFromPool(projectileData.resourcePath, true, 5, typeof(Projectile_Wiard));
        projectile.transform.position = position + new Vector3(offset.x, offset.y, 0f);
        projectile.GetComponent<Projectile_Wiard>().Init(projectileData, parent, target, targetPosition, attackDataId);
    }

    /// <summary>
    /// Angle of a velocity in degrees, counter-clockwise from +x.
    /// </summary>
    public static float CalculateAngle(Vector2 velocity)
    {
        return Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
    }

    public virtual void Init(ProjectileData projectileData, Character parent, Character target, Vector3 targetPosition, string attackDataId)
    {
        this.projectileData = projectileData;
        character = parent;
        this.target = target;
        this.targetPosition = targetPosition;
        AttackDataId = attackDataId;
        liveTime = 0f;
        touchGround = false;
        groundLayerId = LayerMask.NameToLayer("Ground");
        groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;
        groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;

        if (projectileData.pathType == PathType.Straight)
        {
            projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
        }
        else
        {
            projectileData.ChangeSpeedAndDegree(transform.position, targetPosition);
        }
        float radian = projectileData.degree * Mathf.Deg2Rad;
        rigidbody2D = GetComponent<Rigidbody2D>();
        rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        rigidbody2D.gravityScale = projectileData.gravityScale;
        rigidbody2D.velocity = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian)) * projectileData.speed;
        transform.rotation = Quaternion.Euler(0f, 0f, projectileData.rotateType == RotateType.None ? 0f : projectileData.degree);

        AudioManager.Instance.PlayTone(projectileData.toneId);
        StartCoroutine(FlyOut(projectileData.distance / projectileData.speed));
    }

    private IEnumerator FlyOut(float time)
    {
        yield return Yielders.GetWaitForSeconds(time);
        ResourceManager.Instance.ReturnObjectToPool(gameObject);
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
    }

    /// <summary>
    /// Creates the damage boxes named in damageBoxs at the projectile, one after another with their
    /// delays. collider is what the projectile touched.
    /// </summary>
    protected IEnumerator LauchDamageBox(string[] damageBoxs, string attackDataId, Collider2D collider)
    {
        for (int i = 0; i < damageBoxs.Length; i++)
        {
            DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxs[i]];
            if (damageBoxData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
            }
            DamageBoxInfo damageBoxInfo = new DamageBoxInfo();
            damageBoxInfo.AttackId = attackDataId;
            damageBoxInfo.ParentProjectile = this;
            damageBoxInfo.Collider2D = collider;
            DamageBox.CreateDamageBox(damageBoxData, character, damageBoxInfo);
        }
    }
}
