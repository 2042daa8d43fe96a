using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Holds the launch time stamp and pauses game time through Time.timeScale.
    /// </summary>
    [DisallowMultipleComponent]
    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance;

        /// <summary>
        /// The Unix epoch in local time, so DateTime.Now minus it gives Unix seconds like the time
        /// server does.
        /// </summary>
        public static DateTime TimeZeroPoint = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

        /// <summary>
        /// Seconds since the Unix epoch when the framework started (server time or local time).
        /// </summary>
        public int TimeStamp { get; set; }

        private float timeScale = 1f;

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
        /// Stops game time, keeping the current scale for UnPause.
        /// </summary>
        public void Pause(bool stopTime)
        {
            if (stopTime)
            {
                if (Time.timeScale > 0f)
                {
                    timeScale = Time.timeScale;
                }
                Time.timeScale = 0f;
            }
        }

        /// <summary>
        /// Restores the scale that was in use before Pause.
        /// </summary>
        public void UnPause(bool resumeTime)
        {
            if (resumeTime)
            {
                Time.timeScale = timeScale;
            }
        }

        public void SetTimeScale(float scale)
        {
            timeScale = Mathf.Max(0f, scale);
            Time.timeScale = timeScale;
        }
    }
}
