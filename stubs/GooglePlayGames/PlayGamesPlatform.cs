// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): the platform activates, but sign-in answers that no account signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private bool savedGames;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = savedGames }; }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private static PlayGamesClientConfiguration configuration;
        private readonly ILocalUser user = new NoAccountUser("PlayGames");

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
            instance = new PlayGamesPlatform();
        }

        // Makes Play Games the platform behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[PlayGames] ReportScore " + score + " to " + board + ": not signed in");
            // Always reports failure and submits nothing, while the real platform posts the score
            // for a signed-in user.
            if (callback != null) callback(false);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            // Only logs, while the real call opens the leaderboard screen.
            Debug.Log("[PlayGames] ShowLeaderboardUI " + leaderboardId + ": not signed in");
        }
    }
}
