using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A battle unit (also a base or the hero), taken from the pool and set up by Initialize. Each
    /// frame its AI may decide a new State; the movement whose characterState equals State then has
    /// control, unless the current movement forces control. DEAD takes over at once, and a dead
    /// character stays dead until it is initialized again.
    /// </summary>
    public class Character : PoolObject, IMob
    {
        /// <summary>
        /// Seconds after spawning during which the AI does not fight yet.
        /// </summary>
        private const float JustBornTime = 1f;

        /// <summary>
        /// 1 faces right, -1 left; the loader sets -1 for enemies.
        /// </summary>
        public int startFacingDirection = 1;
        // Parts of the prefab. CrazyPoint, aimPoint, frontPoint and backPoint are required (front
        // and back are the edges used for distances); the others may be left empty, and
        // attackBasePoint (where projectiles start) should be under "Skeleton" to turn with it.
        public SpriteRenderer Shadow;
        public GameObject GoldAnim;
        public GameObject DiamondAnim;
        public SpriteRenderer FrezzeSprite;
        public Renderer DizzyParticle;
        public Transform CrazyPoint;
        public Transform aimPoint;
        public Transform frontPoint;
        public Transform backPoint;
        public Transform attackBasePoint;

        private CharacterState state;
        private float blood;
        private float justBornTimer;
        private Movement[] movements;
        private BloodPanel bloodPanel;
        private Transform skeleton;
        private bool initialized;
        private AnimationState lastAnimation;
        private bool animationPending;
        private AnimationEventArgs animationEventArgs = new AnimationEventArgs(AnimationState.IDLE0, AnimationState.IDLE0);

        public event EventHandler<AnimationEventArgs> ChangeAnimationState;

        public CharacterData CharacterData { get; private set; }
        public NPCData NPCData { get; private set; }
        public TeamType TeamType { get; private set; }
        public string AIID { get; private set; }
        public int InstanceId { get; set; }
        public bool IsLeaderPlayer { get; set; }
        public bool IsBase { get; set; }
        public Vector3 BornPosition { get; set; }
        public bool JustBorn { get { return justBornTimer > 0; } }

        public AI ai { get; private set; }
        public BaseInput Input { get; private set; }
        public Movement CurrentMovement { get; private set; }
        public Attacks Attacks { get; private set; }
        public Attack ActiveAttack { get; set; }
        public DamageMovement DamageMovement { get; private set; }
        public BlastUpMovement BlastUpMovement { get; private set; }
        public CharacterHurtBox CharacterHurtBox { get; private set; }
        public ColliderController ColliderController { get; private set; }
        public WaistRotator WaistRotator { get; private set; }
        public AnimationBridge AnimationBridge { get; set; }
        public SkeletonAnimation[] SkeletonAnimation { get; private set; }
        public MeshRenderer[] SkeletonMesRender { get; private set; }
        public Collider2D Collider2D { get; private set; }

        public List<Buff> BuffList { get; private set; }
        public float SlowDownRate { get; set; }

        public float MaxBlood { get; private set; }
        public float AttackValue { get; private set; }
        public float DefenceValue { get; private set; }

        public int FacingDirection { get; private set; }
        public Vector2 CurrentVelocity { get; private set; }
        public bool Grounded { get; set; }
        public float BlastUp_baseY { get; private set; }

        public Vector3 AimPoint { get { return aimPoint.position; } }
        public Vector3 FrontPoint { get { return frontPoint.position; } }
        public Vector3 BackPoint { get { return backPoint.position; } }

        /// <summary>
        /// Where projectiles start; Vector3.zero when the character has no attack base point.
        /// </summary>
        public Vector3 AttackBasePoint { get { return attackBasePoint != null ? attackBasePoint.position : Vector3.zero; } }

        public int SortingOrder { get { return SkeletonMesRender[0].sortingOrder; } }

        public bool IsDead { get { return state == CharacterState.DEAD || blood <= 0; } }

        /// <summary>
        /// Setting it also updates the blood bar.
        /// </summary>
        public float Blood
        {
            get { return blood; }
            set
            {
                blood = value;
                if (bloodPanel != null)
                {
                    bloodPanel.ChangeBlood(blood, MaxBlood);
                }
            }
        }

        /// <summary>
        /// DEAD hands control to the death movement at once; other states take effect in the next
        /// Update. Nothing but Initialize brings a dead character back.
        /// </summary>
        public CharacterState State
        {
            get { return state; }
            set
            {
                if (state == CharacterState.DEAD)
                {
                    return;
                }
                state = value;
                if (value == CharacterState.DEAD)
                {
                    ChangeMovement(MovementFor(value));
                }
            }
        }

        private void Awake()
        {
            ai = GetComponent<AI>();
            Input = GetComponent<BaseInput>();
            movements = GetComponents<Movement>();
            Attacks = GetComponent<Attacks>();
            DamageMovement = GetComponent<DamageMovement>();
            BlastUpMovement = GetComponent<BlastUpMovement>();
            CharacterHurtBox = GetComponentInChildren<CharacterHurtBox>();
            ColliderController = GetComponentInChildren<ColliderController>();
            WaistRotator = GetComponentInChildren<WaistRotator>();
            AnimationBridge = GetComponentInChildren<AnimationBridge>();
            bloodPanel = GetComponentInChildren<BloodPanel>(true);
            Collider2D = GetComponentInChildren<Collider2D>();
            skeleton = transform.Find("Skeleton");
            SkeletonAnimation = GetComponentsInChildren<SkeletonAnimation>();
            SkeletonMesRender = new MeshRenderer[SkeletonAnimation.Length];
            for (int i = 0; i < SkeletonAnimation.Length; i++)
            {
                SkeletonMesRender[i] = SkeletonAnimation[i].GetComponent<MeshRenderer>();
            }
            BuffList = new List<Buff>();
        }

        /// <summary>
        /// Sets the character up for a new life. IsLeaderPlayer, IsBase, BornPosition and
        /// startFacingDirection are set by the loader before this call and are kept.
        /// </summary>
        public void Initialize(TeamType teamType, CharacterData characterData, CharacterState characterState, NPCData npcData)
        {
            TeamType = teamType;
            CharacterData = characterData;
            NPCData = npcData;
            AIID = npcData != null ? npcData.aiId : characterData.AIBehaviorId;
            MaxBlood = npcData != null ? npcData.hp : characterData.hp;
            AttackValue = npcData != null ? npcData.attack : characterData.attack;
            DefenceValue = npcData != null ? npcData.defence : characterData.defence;
            blood = MaxBlood;
            justBornTimer = JustBornTime;
            state = characterState;
            Grounded = true;
            SlowDownRate = 0;
            CurrentVelocity = Vector2.zero;
            ActiveAttack = null;

            // Leftovers of the previous life: buffs, hidden colliders and bars.
            foreach (Buff buff in GetComponents<Buff>())
            {
                buff.enabled = false;
                Destroy(buff);
            }
            BuffList.Clear();
            foreach (Collider2D collider in GetComponentsInChildren<Collider2D>(true))
            {
                collider.gameObject.layer = gameObject.layer;
                if (collider.tag.Equals("Body_NoUse"))
                {
                    collider.tag = "Body";
                }
            }
            Transform bloodBar = transform.Find("Canvas/blooddown");
            if (bloodBar != null)
            {
                bloodBar.gameObject.SetActive(true);
            }
            if (Shadow != null)
            {
                Shadow.enabled = true;
                Shadow.color = new Color(Shadow.color.r, Shadow.color.g, Shadow.color.b, 1f);
            }
            if (FrezzeSprite != null)
            {
                FrezzeSprite.gameObject.SetActive(false);
            }
            if (DizzyParticle != null)
            {
                DizzyParticle.gameObject.SetActive(false);
            }

            CurrentMovement = null;
            if (initialized)
            {
                foreach (Movement movement in movements)
                {
                    movement.Reset();
                }
                if (ai != null)
                {
                    ai.Reset();
                }
            }
            foreach (Movement movement in movements)
            {
                movement.Init(this);
            }
            CharacterHurtBox.Init(this);
            if (ColliderController != null)
            {
                ColliderController.Init(this);
                ColliderController.ShowAllColliders();
            }
            if (WaistRotator != null)
            {
                WaistRotator.Init(this);
            }
            if (bloodPanel != null)
            {
                bloodPanel.Init(this, blood, MaxBlood);
            }
            DeadLine deadLine = GetComponent<DeadLine>();
            if (deadLine != null)
            {
                // Only an endless battle has the EnemyFactory that brings an enemy back past the line.
                deadLine.enabled = StrategyGameData.Instance.currentGameMode == GameMode.Endless && teamType == TeamType.Opponent;
                deadLine.Init(this);
            }
            DeadWallTrigger deadWallTrigger = GetComponent<DeadWallTrigger>();
            if (deadWallTrigger != null)
            {
                deadWallTrigger.Init(this);
            }
            if (ai != null)
            {
                ai.Init(this);
            }
            initialized = true;

            SwitchDirection(startFacingDirection);
            UpdateSortingOrder();
            ChangeMovement(MovementFor(state));
            // On a new instance the AnimationBridge subscribes only in its Start, so the first
            // animation is sent again in the first Update.
            animationPending = true;
        }

        private void Update()
        {
            // A display model (the home carousel) is never initialized.
            if (!initialized)
            {
                return;
            }
            if (justBornTimer > 0)
            {
                justBornTimer -= Time.deltaTime;
            }
            if (!CurrentMovement.ForceMaintainControl())
            {
                LeaveEndedBuffState();
                ChangeMovement(MovementFor(state));
            }
            if (ai != null && ai.UpdateTimer() && ai.Sense())
            {
                State = ai.Decide();
            }
            if (Attacks != null)
            {
                Attacks.RunCD();
                if (state != CharacterState.DEAD && Attacks.WantsAttack() && CurrentMovement != Attacks)
                {
                    ChangeMovement(Attacks);
                    ActiveAttack = Attacks.AttackList[Attacks.CurrentAttack];
                    Attacks.Attack();
                }
            }
            if (!CurrentMovement.ForceMaintainControl())
            {
                ChangeMovement(MovementFor(state));
            }
            CurrentMovement.DoMove();
            UpdateAnimation();
        }

        /// <summary>
        /// A dizzy or frozen character whose buff has ended (no Attacks to finish it) returns to
        /// IDLE_FIGHT.
        /// </summary>
        private void LeaveEndedBuffState()
        {
            if ((state == CharacterState.BUFF_DIZZY || state == CharacterState.BUFF_FROZEN) && CurrentMovement.characterState == state)
            {
                state = CharacterState.IDLE_FIGHT;
            }
        }

        /// <summary>
        /// The movement for a state; a state without one (IDLE_FREE) is shown by the idle movement.
        /// </summary>
        private Movement MovementFor(CharacterState characterState)
        {
            Movement idle = null;
            foreach (Movement movement in movements)
            {
                if (movement is Attacks)
                {
                    continue;
                }
                if (movement.characterState == characterState)
                {
                    return movement;
                }
                if (idle == null && movement.characterState == CharacterState.IDLE_FIGHT)
                {
                    idle = movement;
                }
            }
            return idle;
        }

        private void ChangeMovement(Movement movement)
        {
            if (movement == CurrentMovement)
            {
                return;
            }
            if (CurrentMovement != null)
            {
                CurrentMovement.LosingControl();
            }
            CurrentMovement = movement;
            movement.GainingControl();
            UpdateAnimation();
        }

        /// <summary>
        /// Raises ChangeAnimationState when the animation of the movement in control changes.
        /// </summary>
        private void UpdateAnimation()
        {
            AnimationState animation = CurrentMovement.AnimationState;
            if (animation == lastAnimation && !animationPending)
            {
                return;
            }
            animationPending = false;
            animationEventArgs.UpdateAnimationEventArgs(animation, lastAnimation);
            lastAnimation = animation;
            if (ChangeAnimationState != null)
            {
                ChangeAnimationState(this, animationEventArgs);
            }
        }

        /// <summary>
        /// Moves by a per-frame delta, slowed by SlowDownRate. With limit the character stays within
        /// its lanes (sky or ground).
        /// </summary>
        public void Translate(float x, float y, bool limit = true)
        {
            CurrentVelocity = new Vector2(x, y) * (1f - SlowDownRate);
            Vector3 position = transform.position + new Vector3(CurrentVelocity.x, CurrentVelocity.y, 0f);
            if (limit)
            {
                CharacterLoader loader = CharacterLoader.Instance;
                if (CharacterData.selfType == CharacterType.Sky)
                {
                    position.y = Mathf.Clamp(position.y, loader.SKY_Y_MIN, loader.SKY_Y_MAX);
                }
                else
                {
                    position.y = Mathf.Clamp(position.y, loader.GROUND_Y_MIN, loader.GROUND_Y_MAX);
                }
            }
            transform.position = position;
            UpdateSortingOrder();
        }

        /// <summary>
        /// Knock-back: pushes the character shift units away from where it faces.
        /// </summary>
        public void PushCharacter(float shift, float time)
        {
            PushCharacter(shift, time, -FacingDirection);
        }

        /// <summary>
        /// Moves the character shift units along direction (±1) over time seconds.
        /// </summary>
        public void PushCharacter(float shift, float time, int direction)
        {
            StartCoroutine(Push(shift * direction, time));
        }

        private IEnumerator Push(float distance, float time)
        {
            float passed = 0f;
            while (passed < time)
            {
                float step = Mathf.Min(Time.deltaTime, time - passed);
                Translate(distance * step / time, 0f);
                passed += step;
                yield return null;
            }
            if (time <= 0f)
            {
                Translate(distance, 0f);
            }
        }

        /// <summary>
        /// Faces right (1) or left (-1), mirroring the skeleton.
        /// </summary>
        public void SwitchDirection(int direction)
        {
            FacingDirection = direction;
            Vector3 scale = skeleton.localScale;
            skeleton.localScale = new Vector3(Mathf.Abs(scale.x) * direction, scale.y, scale.z);
        }

        /// <summary>
        /// Lower on screen draws in front: y maps linearly from the lane bottom (highest order) to
        /// the lane top (lowest order), within the loader's sky or ground range.
        /// </summary>
        private void UpdateSortingOrder()
        {
            CharacterLoader loader = CharacterLoader.Instance;
            float y = transform.position.y;
            int order;
            if (CharacterData.selfType == CharacterType.Sky)
            {
                float t = Mathf.Clamp01((y - loader.SKY_Y_MIN) / (loader.SKY_Y_MAX - loader.SKY_Y_MIN));
                order = (int)Mathf.Lerp(loader.SkySortingOrderMax, loader.SkySortingOrderMin, t);
            }
            else
            {
                float t = Mathf.Clamp01((y - loader.GROUND_Y_MIN) / (loader.GROUND_Y_MAX - loader.GROUND_Y_MIN));
                order = (int)Mathf.Lerp(loader.GroundSortingOrderMax, loader.GroundSortingOrderMin, t);
            }
            for (int i = 0; i < SkeletonMesRender.Length; i++)
            {
                SkeletonMesRender[i].sortingOrder = order + i;
            }
        }

        public bool ContainsBuff(BuffType buffType)
        {
            foreach (Buff buff in BuffList)
            {
                if (buff.buffData.buffType == buffType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Knock-up starts: the current height is the landing line.
        /// </summary>
        public void StartBlastUp()
        {
            BlastUp_baseY = transform.position.y;
            Grounded = false;
        }

        /// <summary>
        /// The character has lain down after a knock-up and stands up.
        /// </summary>
        public void FinishBlastUp()
        {
            State = CharacterState.STAND_UP;
        }

        /// <summary>
        /// End of a life. In endless mode an enemy's death is counted and may drop gold or diamonds.
        /// </summary>
        public void OnDead()
        {
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless && TeamType == TeamType.Opponent && !IsBase)
            {
                FightSceneManager.Instance.EndlessKillCount++;
                DropItem dropItem = DropPackManager.Instance.GetDropPack(this);
                if (dropItem != null)
                {
                    DropPackManager.Instance.Drop(this, dropItem, transform.position);
                }
            }
        }
    }
}
