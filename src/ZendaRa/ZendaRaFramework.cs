using UnityEngine;
using System.Collections;
using System.Timers;
using System;
using ProtoBuf;
using UnityEngine.Networking;
namespace ZendaRa
{
    public class ZendaRaFramework : MonoBehaviour
    {

        public static string KEY_ALLOW_RATE_US = "allow_rate_us";
        private const int NETWORK_TIMEOUT = 20;
        public static ZendaRaFramework Instance;

        int launchCount;

        [HideInInspector]
        public float progress;
        [Tooltip("使用服务器时间，发布的时候选中")]
        public bool useServerTime;

        private UnityWebRequestAsyncOperation wwwTime;
        public string[] gameDataToLoad;

        bool notificationSwitch;
        
        private string timeUrl = "https://time.example/times.php";
        public Action<LoadEvenetType> loadEvent;

        public bool AllowRateUsPopup
        {
            get { return launchCount >= 15; }
            set {
                if (!value)
                {
                    launchCount = -1;
                }
                else
                {
                    launchCount = 15;
                }
                PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, launchCount);
            }
        }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Application.targetFrameRate = 45;
        }

        public static ZendaRaFramework Create(string path)
        {
            if (Instance != null)
            {
                Destroy(Instance.gameObject);
                Instance = null;
            }

            var gameObject = Instantiate(Resources.Load<GameObject>(path));
            DontDestroyOnLoad(gameObject);
            return gameObject.GetComponent<ZendaRaFramework>();
        }

        void Start()
        {
            StartCoroutine(DoInitFramework());
            Utility.DeviceAspect = (float)Screen.width / Screen.height;

            if (!PlayerPrefs.HasKey(KEY_ALLOW_RATE_US))
            {
                PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
                launchCount = 1;
            } else
            {
                launchCount = PlayerPrefs.GetInt(KEY_ALLOW_RATE_US);
                if (launchCount > 0)
                {
                    launchCount++;
                    PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, launchCount);
                }
            }
        }

        private IEnumerator GetLoadProgress()
        {
            while (!wwwTime.isDone)
            {
                yield return null;
                progress = wwwTime.progress;
            }
        }

        public bool WWWTimeIsDown()
        {
            return wwwTime != null && wwwTime.isDone;
        }

        IEnumerator DoInitFramework()
        {
            foreach (var dataPath in gameDataToLoad)
            {
                ResourceRequest request = Resources.LoadAsync(dataPath);
                yield return request;

                (request.asset as XJScriptableObject).Init();
            }
            Resources.UnloadUnusedAssets();
            var timeManager = gameObject.AddComponent<TimeManager>();
            using (UnityWebRequest www = new UnityWebRequest(timeUrl))
            {
                www.method = UnityWebRequest.kHttpVerbGET;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.chunkedTransfer = false;
                #if UNITY_IOS || UNITY_TVOS
                    www.timeout = NETWORK_TIMEOUT;
                #else
                    www.timeout = 10;
                #endif
                yield return wwwTime = www.SendWebRequest();
                var response = www.downloadHandler.text;
                int serverTime;
                if (!string.IsNullOrEmpty(www.error) || (string.IsNullOrEmpty(response)) || !int.TryParse(response, out serverTime)) //有网络的情况下直接使用服务器时间，没网络情况下使用本地时间
                {
                    timeManager.TimeStamp = Convert.ToInt32((DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
                }
                else
                {
                    timeManager.TimeStamp = serverTime;
                }
            }
            gameObject.AddComponent<AudioManager>();
            gameObject.AddComponent<GuideManager>();
            gameObject.AddComponent<ParticleManager>();
            gameObject.AddComponent<ClaimTimerHelper>();
            gameObject.AddComponent<SMSceneManager>();
            gameObject.AddComponent<PluginManager>();
            gameObject.AddComponent<XJIAPManager>();
            gameObject.AddComponent<IapResultManager>();
            yield return new WaitForEndOfFrame();
            if (loadEvent!=null)
            {
                loadEvent(LoadEvenetType.SUCCESS);
                Debug.Log("SUCCESS");
            }
        }
    }   
}
