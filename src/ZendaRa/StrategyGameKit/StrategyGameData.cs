namespace ZendaRa.StrategyGameKit
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Unity does not serialize the dictionaries inside these tables, so every lookup stays null
    /// until Init runs on this asset.
    /// </summary>
    public class StrategyGameData : XJScriptableObject
    {
        public static StrategyGameData Instance;

        public GameMode currentGameMode;

        // 作为当前关卡的id
        public string currentStageId;

        // 策略游戏数据
        public StrategyGameProfile profile;

        public CharacterDataConfig characterDataConfig;

        /// <summary>
        /// HideInInspector only hides the field in the editor; Unity still serializes it and its
        /// Init still runs.
        /// </summary>
        [HideInInspector]
        public CharacterGrowDataConfig characterGrowDataConfig;

        /// <summary>
        /// NPC表
        /// </summary>
        public NPCConfig npcConfig;

        public WeaponConfig weaponConfig;

        public EquipConfig equipConfig;

        /// <summary>
        /// 角色掉落包ID表
        /// </summary>
        public DropPackageConfig dropPackageConfig;

        /// <summary>
        /// 关卡数据
        /// </summary>
        public StageDataConfig stageDataConfig;

        /// <summary>
        /// 攻击判定
        /// </summary>
        public AttackDataConfig attackDataConfig;

        /// <summary>
        /// AI部分。通过角色AI、角色青睐程度、角色创建过程中的AI ID来索引所有的行为AI ID
        /// 通过AI ID检索到行为程序列表
        /// </summary>
        public AIConfig aiConfig;

        /// <summary>
        /// 签到数据列表
        /// </summary>
        public List<SignInData> signInDataList;

        /// <summary>
        /// 游戏常量数据表
        /// </summary>
        [HeaderAttribute("全局常量")]
        public GlobalDataConfig globalDataConfig;

        /// <summary>
        /// 充值数据
        /// </summary>
        public RechargeDataConfig rechargeDataConfig;

        /// <summary>
        /// 钻石兑换金币数数据
        /// </summary>
        public Diamond2GoldDataConfig diamond2GoldDataConfig;

        /// <summary>
        /// 首充数据
        /// </summary>
        public FirstPurchaseDataConfig firstPurchaseDataConfig;

        /// <summary>
        /// 战斗候选单位表
        /// </summary>
        public FightCandidateConfig fightCandidateConfig;

        /// <summary>
        /// 根据玩家战斗单位数量而解锁的战斗单位候选表
        /// </summary>
        public EmbattleUnlockDataConfig embattleUnlockConfig;

        /// <summary>
        /// 角色技能升级表
        /// </summary>
        public SkillLevelDataConfig skillLevelConfig;

        /// <summary>
        /// 章节配置表
        /// </summary>
        public ChapterDataConfig chapterConfig;

        /// <summary>
        /// 引导配置表
        /// </summary>
        public GuideDataconfig guideDataConfig;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Instance is assigned before any table is built. If a later Init throws, Instance is
            // already set, and the tables after the failing one keep null lookups.
            base.Init();

            Instance = this;

            this.profile.Init();

            // 战斗状态
            this.attackDataConfig.Init();

            this.stageDataConfig.Init();

            // AI状态
            this.aiConfig.Init();

            this.globalDataConfig.Init();

            // 角色相关
            this.characterGrowDataConfig.Init();
            this.characterDataConfig.Init();
            this.npcConfig.Init();
            this.weaponConfig.Init();
            this.equipConfig.Init();
            this.dropPackageConfig.Init();

            // 首充数据
            this.firstPurchaseDataConfig.Init();

            // 钻石兑换金币数
            this.diamond2GoldDataConfig.Init();

            // 充值数据
            this.rechargeDataConfig.Init();

            // 战斗候选单位表
            this.fightCandidateConfig.Init();

            // 战斗单位解锁表
            this.embattleUnlockConfig.Init();

            // 角色技能升级表
            this.skillLevelConfig.Init();

            // 章节配置表
            this.chapterConfig.Init();

            // guide
            this.guideDataConfig.Init();
        }
    }
} // namespace ZendaRa.StrategyGameKit
