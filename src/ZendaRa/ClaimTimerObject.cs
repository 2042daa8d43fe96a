using System;

namespace ZendaRa
{
    /// <summary>
    /// A timed reward's settings, looked up by its type through ClaimTimerHelper.
    /// </summary>
    [Serializable]
    public class ClaimTimerObject
    {
        public ClaimTimerType timerType;

        /// <summary>
        /// Runs once, when ClaimTimerHelper first builds its lookup.
        /// </summary>
        public void Init()
        {
        }
    }
}
