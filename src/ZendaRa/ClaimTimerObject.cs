using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A timed reward's settings, looked up by its type through ClaimTimerHelper. It opens one claim
    /// a day (local days, by TimeManager's clock) and keeps its claims in PlayerPrefs.
    /// </summary>
    [Serializable]
    public class ClaimTimerObject
    {
        public ClaimTimerType timerType;

        /// <summary>
        /// Unix seconds of the last claim.
        /// </summary>
        public int LastClaimTime { get; private set; }

        /// <summary>
        /// How many claims have been made so far.
        /// </summary>
        public int ClaimCount { get; private set; }

        private string Key { get { return "ClaimTimer_" + timerType; } }

        /// <summary>
        /// TimeManager's time now: its time stamp from the start plus the real seconds since.
        /// </summary>
        private static int Now { get { return TimeManager.Instance.TimeStamp + (int)Time.realtimeSinceStartup; } }

        /// <summary>
        /// Runs once, when ClaimTimerHelper first builds its lookup: reads the saved claims.
        /// </summary>
        public void Init()
        {
            LastClaimTime = PlayerPrefs.GetInt(Key + "_time", 0);
            ClaimCount = PlayerPrefs.GetInt(Key + "_count", 0);
        }

        /// <summary>
        /// Open before the first claim and on any later day than the last claim's.
        /// </summary>
        public bool CanClaim()
        {
            return ClaimCount == 0 || Day(Now) > Day(LastClaimTime);
        }

        /// <summary>
        /// Records and saves a claim now; false, with nothing recorded, while the claim is not open.
        /// </summary>
        public bool Claim()
        {
            if (!CanClaim())
            {
                return false;
            }
            LastClaimTime = Now;
            ClaimCount++;
            PlayerPrefs.SetInt(Key + "_time", LastClaimTime);
            PlayerPrefs.SetInt(Key + "_count", ClaimCount);
            return true;
        }

        private static DateTime Day(int time)
        {
            return TimeManager.TimeZeroPoint.AddSeconds(time).Date;
        }
    }
}
