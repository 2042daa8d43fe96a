using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Beginner guide. GuideStarts asks the home screen to start the guide; the guide steps
    /// themselves are not built yet.
    /// </summary>
    [DisallowMultipleComponent]
    public class GuideManager : MonoBehaviour
    {
        public static GuideManager Instance;

        public static bool GuideStarts { get; set; }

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

        /// <summary>
        /// Start of a guide step (e is a GuideEvent).
        /// </summary>
        public void OnGuideStart(object sender, EventArgs e)
        {
        }
    }
}
