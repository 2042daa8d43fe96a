/*
 * Builds the home scene: Start runs Init, which instantiates the background and character-scroll
 * prefabs, initialises the context and UI managers, clears the resource pool and pushes the main
 * menu context. Instance points at the live manager only between Awake and OnDestroy. Home music
 * plays while the component is enabled and stops when it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class HomeSceneManager : MonoBehaviour
    {
        public static HomeSceneManager Instance;
        public static EnterHomeSceneMode enterHomeSceneMode;
        //是否读取已经开始点击了ESC
        public static bool isLodingClickEsc = false;

        void Awake()
        {
            Instance = this;
            ResourceManager.Instance.ClearPool();
        }

        void LoadEventSuccess(LoadEvenetType mType)
        {
            switch (mType)
            {
                // A reload-success event reruns the whole Init sequence; every other event type is
                // ignored.
                case LoadEvenetType.RELOAD_SUCCESS:
                    Init();
                    break;
                default:
                    break;
            }
        }

        
        private void OnDestroy()
        {
            Instance = null;
        }

        void Start()
        {
            Init();
        }

        public void Init()
        {
            GenerateBackGround();
            AddCharacterSelectObject();
            Singleton<ContextManager>.Instance.Init();
            Singleton<UIManager>.Instance.Init();
            ResourceManager.Instance.ClearPool();
            // The menu push goes through a coroutine so it happens on a later frame rather than
            // inside Init.
            StartCoroutine(PushHomeScene());
        }
      

        IEnumerator PushHomeScene()
        {
            // Yielding null waits one frame before the main menu context is pushed.
            yield return null;
            Context first = new HomeSceneMainMenuContext();
            Singleton<ContextManager>.Instance.Push(first);
        }

        private void OnEnable()
        {
            AudioManager.Instance.PlayMusic("homebg");
        }

        private void OnDisable()
        {
            AudioManager.Instance.StopMusic();
        }

        /// <summary>
        /// 增加场景中角色选择
        /// </summary>
        private void AddCharacterSelectObject()
        {
            GameObject playerScroll = (GameObject)Instantiate(Resources.Load("Prefab/HomeScene/PlayerScroll"));
            playerScroll.transform.localPosition = new Vector3(0, -1, 0);
            playerScroll.transform.localScale = Vector3.one;
        }

        private void GenerateBackGround()
        {
            GameObject bg = (GameObject)Instantiate(Resources.Load("Prefab/HomeScene/bg"));

            bg.transform.localPosition = Vector3.zero;
            bg.transform.localScale = Vector3.one;
            // The background canvas renders through the main camera on the "Background" sorting
            // layer.
            bg.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            bg.GetComponent<Canvas>().worldCamera = Camera.main;
            bg.GetComponent<Canvas>().sortingLayerName = "Background";
        }
    }
}
