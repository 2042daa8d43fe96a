using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The home main menu: each button opens its screen, the back key opens the quit dialog and
    /// entering offers the rate-us prompt once the launch count allows it.
    /// </summary>
    public class HomeSceneMainMenuView : BaseView
    {
        public static HomeSceneMainMenuView Instance;

        /// <summary>
        /// True while another screen is open over the menu; the character carousel ignores input then.
        /// </summary>
        public bool isStopRaycast;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public override void InitOnce()
        {
            transform.Find("Fight").GetComponent<Button>().onClick.AddListener(() => OpenFight(GameMode.Stage, new FightCharacterSelectContext((byte)StrategyGameData.Instance.profile.MainMissionProgress)));
            transform.Find("Endless").GetComponent<Button>().onClick.AddListener(() => OpenFight(GameMode.Endless, new FightCharacterSelectContext()));
            transform.Find("Sign").GetComponent<Button>().onClick.AddListener(() => Open(new SignContext()));
            transform.Find("UpgradeCore").GetComponent<Button>().onClick.AddListener(() => Open(new UpgradeCoreContext()));
            transform.Find("AdsReward").GetComponent<Button>().onClick.AddListener(() => Open(new AdsRewardContext()));
            transform.Find("MagicLab").GetComponent<Button>().onClick.AddListener(() => Open(new MagicLabContext()));
            transform.Find("PlayerInformation").GetComponent<Button>().onClick.AddListener(() => Open(new PlayerInformationContext()));
        }

        private void Open(BaseContext context)
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Push(context);
        }

        /// <summary>
        /// The team selection for a battle of this mode; the stage is picked from the level index when it starts.
        /// </summary>
        private void OpenFight(GameMode mode, BaseContext context)
        {
            StrategyGameData.Instance.currentGameMode = mode;
            Open(context);
        }

        public override void OnEnter(BaseContext context)
        {
            isStopRaycast = false;
            if (ZendaRaFramework.Instance.AllowRateUsPopup)
            {
                Singleton<ContextManager>.Instance.Push(new RateUsContext());
            }
        }

        public override void OnPause(BaseContext context)
        {
            isStopRaycast = true;
        }

        public override void OnResume(BaseContext context)
        {
            isStopRaycast = false;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && QuitGameView.Instance == null)
            {
                Singleton<ContextManager>.Instance.Push(new QuitGameContext());
            }
        }
    }
}
