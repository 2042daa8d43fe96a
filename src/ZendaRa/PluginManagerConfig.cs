using System;

namespace ZendaRa
{
    /// <summary>
    /// Keys of the outside services: the Google Play leaderboard and the ad units.
    /// </summary>
    [Serializable]
    public class PluginManagerConfig
    {
        public string androidLeaderBoardKey;
        public string rewardedAdUnitId;
        public string interstitialAdUnitId;
        public string bannerAdUnitId;
    }
}
