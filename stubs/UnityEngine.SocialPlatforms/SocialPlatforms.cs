// Stand-in for UnityEngine.SocialPlatforms (ISocialPlatform, ILocalUser) with the default local platform: no account ever signs in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    // Signing in answers "no account"; scores cannot be reported.
    public class NoAccountUser : ILocalUser
    {
        private readonly string platform;
        public NoAccountUser(string platform) { this.platform = platform; }
        public bool authenticated { get { return false; } }
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("[" + platform + "] sign-in: no account signed in");
            // Always reports failure here; Unity's Local platform signs in a dummy local user and
            // reports success.
            if (callback != null) callback(false);
        }
    }

    public class Local : ISocialPlatform
    {
        private readonly ILocalUser user = new NoAccountUser("Social");
        public ILocalUser localUser { get { return user; } }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[Social] ReportScore " + score + " to " + board + ": not signed in");
            if (callback != null) callback(false);
        }
    }
}
