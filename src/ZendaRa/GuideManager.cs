using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// Beginner guide. GuideStarts asks the home screen to start the guide, when the guide data has
    /// a step not done yet. Each GUIDE_EVENT_START shows a step in GuideView_ and posts it, with its
    /// guide data, as GUIDE_EVENT_BLOCK for the scene's step handlers. A step is done (its ID is
    /// saved as a PlayerPrefs key) once the next one starts.
    /// </summary>
    [DisallowMultipleComponent]
    public class GuideManager : MonoBehaviour
    {
        public static GuideManager Instance;

        public static bool GuideStarts { get; set; }

        private GuideData currentGuide;

        void Awake()
        {
            Instance = this;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.GUIDE_EVENT_START, OnGuideStart);
        }

        void Start()
        {
            GuideStarts = StrategyGameData.Instance.guideDataConfig.guideDataList.Exists(g => !PlayerPrefs.HasKey(g.ID));
        }

        void OnDestroy()
        {
            Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GUIDE_EVENT_START, OnGuideStart);
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Start of a guide step (e is a GuideEvent). Steps already done are skipped along NextID, so
        /// starting again from the first step resumes where the guide stopped; without a step left,
        /// the guide view closes.
        /// </summary>
        public void OnGuideStart(object sender, EventArgs e)
        {
            if (currentGuide != null)
            {
                PlayerPrefs.SetInt(currentGuide.ID, 1);
                currentGuide = null;
            }
            Dictionary<string, GuideData> guides = StrategyGameData.Instance.guideDataConfig.guideDataDictionary;
            string id = ((GuideEvent)e).GuideId;
            while (!string.IsNullOrEmpty(id) && guides.ContainsKey(id) && PlayerPrefs.HasKey(id))
            {
                id = guides[id].NextID;
            }
            if (string.IsNullOrEmpty(id) || !guides.ContainsKey(id))
            {
                if (GuideView_.Instance != null)
                {
                    Destroy(GuideView_.Instance.gameObject);
                }
                return;
            }
            currentGuide = guides[id];
            UIManager uiManager = Singleton<UIManager>.Instance;
            uiManager.GetSingleUI(uiManager.GetUIType("GuideView_")).GetComponent<GuideView_>().Show(currentGuide);
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_BLOCK, this, new GuideEvent(currentGuide));
        }
    }
}
