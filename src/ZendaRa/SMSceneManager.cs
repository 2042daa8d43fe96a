/*
 * Starts scene changes by spawning a transition prefab rather than loading scenes itself. Start
 * fills three lookup tables from ZendaRaData's sceneTransitionConfig: scene type to scene name,
 * transition type to its configuration, and scene type to the transition type it uses.
 * LoadScreen(SceneType) follows those tables from the target scene to a prefab path and passes the
 * name and path to the string overload. That overload instantiates the prefab and stores the name
 * on its SMTransition, after which the previous and new scenes are recorded. LoadTilesTransition
 * spawns the TILES transition on its own and leaves the scene record unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// 静态类，需挂在游戏中,生命周期为整个游戏过程
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class SMSceneManager : MonoBehaviour
    {
        public static SMSceneManager Instance;

        /// <summary>
        /// Holds the default SceneType value until the first successful LoadScreen(SceneType).
        /// </summary>
        public SceneType CurrentScene
        {
            get;
            protected set;
        }
        public SceneType LastScene
        {
            get;
            protected set;
        }

        Dictionary<SceneType, string> sceneTypeToNameDic = new Dictionary<SceneType, string>();//场景类型到场景名称字典
        Dictionary<SceneTransitionType, SceneTransition> transitionDic = new Dictionary<SceneTransitionType, SceneTransition>();//场景转换方式类型到场景方式字典
        Dictionary<SceneType, SceneTransitionType> sceneToTransitionDic = new Dictionary<SceneType, SceneTransitionType>();//场景展示方式字典
        void Awake()
        {
            Instance = this;
        }
        void OnDestroy()
        {
            Instance = null;
        }
        // Use this for initialization
        void Start()
        {
            SceneTransitionConfig sceneTransitionConfig = ZendaRaData.Instance.sceneTransitionConfig;
            //场景类型转换到场景名称
            for (int i = 0, imax = sceneTransitionConfig.sceneTypeToNameArray.Length; i < imax; i++)
            {
                // For a repeated scene type only the first entry is kept; later ones are logged as
                // errors, as in the two loops below.
                if (sceneTypeToNameDic.ContainsKey(sceneTransitionConfig.sceneTypeToNameArray[i].sceneType))
                {
                    Debug.LogError("scene already exist: " + sceneTransitionConfig.sceneTypeToNameArray[i].sceneType);
                }
                else
                {
                    sceneTypeToNameDic.Add(sceneTransitionConfig.sceneTypeToNameArray[i].sceneType, sceneTransitionConfig.sceneTypeToNameArray[i].sceneName);
                }
            }

            //场景转换方式
            for (int i = 0, imax = sceneTransitionConfig.transitionArray.Length; i < imax; i++)
            {
                if (transitionDic.ContainsKey(sceneTransitionConfig.transitionArray[i].transitionType))
                {
                    Debug.LogError("scene transition type already exist: " + sceneTransitionConfig.transitionArray[i].transitionType);
                }
                else
                {
                    transitionDic.Add(sceneTransitionConfig.transitionArray[i].transitionType, sceneTransitionConfig.transitionArray[i]);
                }
            }

            //场景转换方式配置
            for (int i = 0, imax = sceneTransitionConfig.sceneToTransitionArray.Length; i < imax; i++)
            {
                if (sceneToTransitionDic.ContainsKey(sceneTransitionConfig.sceneToTransitionArray[i].sceneType))
                {
                    Debug.LogError("scene type already exist: " + sceneTransitionConfig.sceneToTransitionArray[i].sceneType);
                }
                else
                {
                    sceneToTransitionDic.Add(sceneTransitionConfig.sceneToTransitionArray[i].sceneType, sceneTransitionConfig.sceneToTransitionArray[i].transition);
                }
            }
        }

        public void LoadScreen(SceneType targetScene)
        {

            if (!sceneTypeToNameDic.ContainsKey(targetScene))
            {
                Debug.Log("场景未添加到gamedata中： " + targetScene);
                return;
            }
            // A scene must appear in both the name table and the scene-to-transition table. Either
            // miss logs the same message and returns without changing state.
            if (!sceneToTransitionDic.ContainsKey(targetScene))
            {
                Debug.Log("场景未添加到gamedata中： " + targetScene);
                return;
            }
            SceneTransitionType transitionType = sceneToTransitionDic[targetScene];
            // A transition configured with a null or empty prefabPath counts as missing.
            if (!transitionDic.ContainsKey(transitionType) || string.IsNullOrEmpty(transitionDic[transitionType].prefabPath))
            {
                Debug.Log("场景切换未添加到gamedata中： " + transitionType);
                return;
            }
            string screenId = sceneTypeToNameDic[targetScene];
            string transitionPrefab = transitionDic[transitionType].prefabPath;
            LoadScreen(screenId, transitionPrefab);
            // Runs only after the string overload returns, so if that overload throws for a
            // missing prefab or component, CurrentScene and LastScene keep their old values.
            LastScene = CurrentScene;
            CurrentScene = targetScene;
        }

        /// <summary>
        /// Loads the screen.
        /// </summary>
        /// <param name="screenId">the screen identifier to load</param>
        /// <param name="transitionPrefab">the transition prefab the game should use</param>
        public void LoadScreen(string screenId, string transitionPrefab)
        {
            if (string.IsNullOrEmpty(transitionPrefab))
            {
                Debug.LogError("given transition prefab must not be null or empty.");
                return;
            }

            // An empty path is only logged above, but a path that loads nothing throws, as does a
            // prefab without SMTransition.
            GameObject prefab = (GameObject)Resources.Load(transitionPrefab);
            if (prefab == null)
            {
                throw new System.ArgumentException("no transition prefab found at path " + transitionPrefab);
            }
            // The instance is neither parented nor kept by this manager; only its screenId is set.
            GameObject transObj = GameObject.Instantiate<GameObject>(prefab);
            SMTransition transition = transObj.GetComponent<SMTransition>();
            if (transition == null)
            {
                throw new System.ArgumentException("no transition found at prefab " + transitionPrefab);
            }

            // handle options
            transition.screenId = screenId;
        }

        /// <summary>
        /// Uses the TILES entry from transitionDic directly, ignoring the scene tables, and sets no
        /// screenId on the spawned transition.
        /// </summary>
        public void LoadTilesTransition(Texture2D texture = null)
        {
            if (!transitionDic.ContainsKey(SceneTransitionType.TILES))
            {
                Debug.LogError("given transition type not in dictionary");
                return;
            }
            string transitionPrefab = transitionDic[SceneTransitionType.TILES].prefabPath;
            GameObject prefab = (GameObject)Resources.Load(transitionPrefab);
            if (prefab == null)
            {
                throw new System.ArgumentException("no transition prefab found at path " + transitionPrefab);
            }
            // Tiles are then sized to a square of Screen.width / 8 using integer division, so a
            // 1080-pixel-wide screen gives 135 by 135 and a 1079-pixel-wide screen gives 134 by
            // 134.
            SMTilesTransition transition = GameObject.Instantiate<GameObject>(prefab).GetComponent<SMTilesTransition>();

            // set tile size
            transition.preferredTileSize = new Vector2(Screen.width / 8, Screen.width / 8);

            // hold screen's texture, if provided
            if (texture != null)
            {
                transition.holdMaterial.mainTexture = texture;
            }
            transition.JustTransitionIn = true;
        }
    }
}
