// Stand-in for the Unity engine: Social (UnityEngine.Social, UnityEngine.SocialPlatforms); every call forwards to the active platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Social {
        /// <summary>
        /// This starts null, so every member below throws until a platform is assigned; Unity
        /// creates a default platform on first use.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface IUserProfile {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}
