/*
 * Runs one fight scene: it sets up the battlefield, regenerates energy and decides the win or fail
 * outcome from character deaths. Start calls Init directly, except in the test scene, where it
 * first creates the framework and waits for a successful load. Init places a background, the two
 * bases and the main player at positions from PointConfig, pushes the fight UI context, and starts
 * the spawn and energy coroutines. While the component is enabled it listens for character deaths,
 * and GameEnd ensures that only the first base or leader death posts a result.
 */
using UnityEngine;
using System.Collections.Generic;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Spine.Unity.Modules;
using System.Collections;

public class FightSceneManager : MonoBehaviour
{
	#region 常量

	private const float START_DELAY_TIME = 0F;					//关卡开始延时时间
	private const float NEXT_WAVE_WAIT_TIME = 4F;				//刷下一波怪的等待时间
	private const float FIGHT_DELAY_TIME = 2.5F;				//战斗延时时间

	#endregion

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once this scene's manager is gone.
	/// </summary>
	public static FightSceneManager Instance;

	public bool ShowDebugLog;

	private Coroutine Timecontinue;
	
	public int EndlessKillCount
	{
		get;
		set;
	}

	/// <summary>
	/// Stage mode reads entry 0 and Endless mode reads entry 1, so Endless needs at least two
	/// entries.
	/// </summary>
	public PointConfig[] PointConfig;

	private Dictionary<string, WeaponData> weaponDataDictionary;
	private StrategyGameProfile profile;

	/// <summary>
	/// False once Init finishes; the first deciding death sets it true, and later deaths post no
	/// further result.
	/// </summary>
	public bool GameEnd
	{
		get;
		set;
	}

	/// <summary>
	/// Energy per second, taken from the equipped weapon's MpRecoverSpeed.
	/// </summary>
	private float energyGainSpeed;

	[HideInInspector]
	public Character PlayerBase;
	[HideInInspector]
	public Character EnemyBase;

	public Character Player
	{
		get;
		set;
	}

	public float CurrentEnergy
	{
		get;
		set;
	}
    [HideInInspector]
    public Character MainPlayer
	;


	private CameraMove cameraMove;

	private string stageId;

	private float energyMax;

	/// <summary>
	/// Counts every death event, bases included, and is not reset by Init.
	/// </summary>
	private int killCount;

	private GameObject currentBG;



	private void Awake()
	{
		Instance = this;
		// The pool is emptied before Init pulls any pooled objects for this scene.
		ResourceManager.Instance.ClearPool();
	}

	/// <summary>
	/// The test scene must first create the framework, then waits for its load event
	/// before running Init.
	/// </summary>
	private void Start()
	{
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
		{  
			ZendaRa.ZendaRaFramework framework = ZendaRa.ZendaRaFramework.Create("Prefab/Framework");
			framework.loadEvent = LoadEventSuccess;
		}
		else 
		{
		Init();
	}
	}

	private void LoadEventSuccess(LoadEvenetType loadEventType)
	{
		// Any other load result leaves the fight without Init.
		if(loadEventType == LoadEvenetType.SUCCESS)
		{
		Init();
	}
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	private void OnEnable()
	{
		// Added here and removed in OnDisable, so adds and removes stay paired across enable
		// cycles.
		ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.AddListener(ZendaRa.XJEventType.CHARACTER_DEAD, OnCharacterDead);
		// A failure to play music is only logged, and the death listener above stays registered.
		try
		{
		ZendaRa.AudioManager.Instance.PlayMusic("fightbg");
	}
		catch (System.Exception exception)
		{
			Debug.Log(exception.Message);
			
		}
	}

	private void OnDisable()
	{
		ZendaRa.AudioManager.Instance.StopMusic();
		ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.RemoveListener(ZendaRa.XJEventType.CHARACTER_DEAD, OnCharacterDead);
		PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
	}

    private void Init()
    {
		ZendaRa.StrategyGameKit.StrategyGameData.Instance.characterDataConfig.characterDataDictionary ["110"].InTeam = true;
		Resources.UnloadUnusedAssets ();

        weaponDataDictionary = ZendaRa.StrategyGameKit.StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
		profile = ZendaRa.StrategyGameKit.StrategyGameData.Instance.profile;
		// The profile's WeaponId must be a key of the weapon dictionary, or this lookup throws.
		energyGainSpeed = weaponDataDictionary[profile.WeaponId].MpRecoverSpeed;

		GameObject BGRoot = GameObject.FindWithTag("BGRoot");

       
			// A second Init (the test screen's stage change) replaces the background the first one placed.
			Destroy(currentBG);
			CharacterLoader characterLoader;
			if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
			{
                // Either stage background is chosen with even odds.
                float roll = UnityEngine.Random.Range(0,1f);
                if (roll < 0.5f)
                {
                    currentBG = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Background/MainMissionBG_1") as GameObject, GameObject.FindWithTag("BGRoot").transform);
                    
                }
                else
                {
                    currentBG = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Background/MainMissionBG_2") as GameObject, GameObject.FindWithTag("BGRoot").transform);
                }
			}
			else
			{
				// Only endless mode adds drop handling and an enemy factory. The guard stops a
				// second DropPackManager and EnemyFactory from being added when Init runs again.
				if (!this.gameObject.HasComponent<DropPackManager>())
				{
                    this.gameObject.AddComponent<DropPackManager>();
                    this.gameObject.AddComponent<EnemyFactory>();
				}
				currentBG = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Background/EndlessBG") as GameObject, GameObject.FindWithTag("BGRoot").transform);
				EndlessKillCount = 0;
			}
			// Stretches the background to fill BGRoot: the anchors span the parent and the offsets
			// are zero.
			RectTransform rectTransform = currentBG.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = Vector3.zero;
			rectTransform.anchorMax = Vector3.one;
			rectTransform.anchorMin = Vector3.zero;
			rectTransform.localScale = Vector3.one;
			rectTransform.offsetMin = Vector3.zero;
			rectTransform.offsetMax = Vector3.zero;
			currentBG.transform.localScale = Vector3.one;
			// CharacterLoader must sit on the same GameObject. It is initialized with the current
			// stage id before the main player is generated from it.
			characterLoader = this.GetComponent<CharacterLoader>();
			characterLoader.Init(StrategyGameData.Instance.currentStageId);
		
		if (StrategyGameData.Instance.currentGameMode == GameMode.Stage)
		{
			PlayerBase = CharacterLoader.Instance.GenerateBase(TeamType.Player, PointConfig[0].PlayerBasePosition);
			EnemyBase = CharacterLoader.Instance.GenerateBase(TeamType.Opponent, PointConfig[0].EnemyBasePosition);

			MainPlayer = characterLoader.GeneratePlayer(PointConfig[0].MainPlayerPosition);
		}
		// A mode that is neither Stage nor Endless leaves PlayerBase, EnemyBase and MainPlayer as
		// they were.
		if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
		{
			PlayerBase = CharacterLoader.Instance.GenerateBase(TeamType.Player, PointConfig[1].PlayerBasePosition);
			EnemyBase = CharacterLoader.Instance.GenerateBase(TeamType.Opponent, PointConfig[1].EnemyBasePosition);

			MainPlayer = characterLoader.GeneratePlayer(PointConfig[1].MainPlayerPosition);
		}

		ZendaRa.Singleton<ZendaRa.UIManager>.Instance.Init();
		ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Init();

        // The test scene gets its own context in place of the regular fight view.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene_Test")) 
        {
            ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new FightTestContext());
        }
        else
        {
            ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new FightViewContext());
        }

		// These coroutines run on this component, which is why StopAllCoroutines in InitForTest
		// halts spawning as well as energy gain.
		StartCoroutine(characterLoader.CallOpponent());
		StartCoroutine(characterLoader.CallTeammate());
		CurrentEnergy = 0;

		energyMax = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["110"].value;

		StartCoroutine(GainEnergy());
		GameEnd = false;
    }

	/// <summary>
	/// Clears the field and stops the energy and spawn coroutines that Init starts again, then runs
	/// Init again after half a second.
	/// </summary>
	public void InitForTest()
	{
		StopAllCoroutines ();
		KillAllCharacter ();
		StartCoroutine (WaitInit ());
	}

	public void KillAllCharacter()
	{
		KillAllPlayer();
		KillAllOpponent();
	}

	public void KillAllPlayer()
	{
		// Walks indices from Count-1 down to 1, so index 0 is never marked. With 4 members it
		// marks indices 3, 2 and 1, skipping any leader player. Characters are flagged DEAD, not
		// removed from the list.
		for (int i = 1, length = CharacterLoader.Instance.PlayerTeamList.Count ; i < length ; i ++) 
		{
			if( CharacterLoader.Instance.PlayerTeamList[length - i].IsLeaderPlayer == false)
			CharacterLoader.Instance.PlayerTeamList[length - i].State = CharacterState.DEAD;
		}
	}

	public void KillAllOpponent()
	{
		// Same reverse walk as KillAllPlayer, covering Count-1 down to 1, but without the leader
		// check.
		for (int i = 1, length = CharacterLoader.Instance.OpponentTeamList.Count ; i < length ; i ++) 
		{
			CharacterLoader.Instance.OpponentTeamList[length - i].State = CharacterState.DEAD;
		}
	}

	
	private IEnumerator WaitInit()
	{
		yield return Yielders.GetWaitForSeconds(0.5f);
		Init ();
	}

	private IEnumerator FightDelay()
	{
		yield return Yielders.GetWaitForSeconds(FIGHT_DELAY_TIME);
	}

	private IEnumerator GainEnergy()
	{
		while (true)
		{
			// Adds speed times frame time on each frame and clamps at energyMax. At a speed of 5
			// and 60 frames per second, each frame adds about 0.083. The loop ends only when the
			// coroutine is stopped.
			CurrentEnergy += energyGainSpeed * Time.deltaTime;
			if (CurrentEnergy > energyMax)
			{
				CurrentEnergy = energyMax;
			}
			yield return null;
		}
	}

	private void OnCharacterDead(object sender, System.EventArgs e)
	{
		// The event sender must be the Character that died.
		Character character = (Character) sender;

		if (character.IsBase)
		{
			if (character.TeamType == TeamType.Player)
			{
				if (!GameEnd)
				{
					// The loss is posted 1.5 seconds later. Meanwhile, the main player's ragdoll
					// is applied and its bone is pushed up and to the left, which needs a
					// SkeletonRagdoll2D child and a bone with a Rigidbody2D.
					ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.PostNotificationDelay(ZendaRa.XJEventType.GAME_FAIL, this, System.EventArgs.Empty, this, 1.5f);
					MainPlayer.GetComponentInChildren<SkeletonRagdoll2D>().Apply();
					MainPlayer.transform.FindDeepChild("bone").GetComponent<Rigidbody2D>().AddForce(new Vector2(-30000, 30000));
				}
				GameEnd = true;
			}

			if (character.TeamType == TeamType.Opponent)
			{
				if (!GameEnd)
				{
					ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.PostNotificationDelay(ZendaRa.XJEventType.GAME_WIN, this, System.EventArgs.Empty, this, 1.5f);
				}
				GameEnd = true;
			}
		}
		else if (character.IsLeaderPlayer)
		{
			if (!GameEnd)
			{
				ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.PostNotificationDelay(ZendaRa.XJEventType.GAME_FAIL, this, System.EventArgs.Empty, this, 1.5f);
			}
			GameEnd = true;
		}

		killCount++;

		// Unloads unused assets on every hundredth death, such as the 100th and the 200th.
		if (killCount%100==0) {
			Resources.UnloadUnusedAssets ();
			UnityEngine.Debug.Log ("Resources.UnloadUnusedAssets执行");
		}
	}
}
