// Stand-in for the Google Play Games plug-in: sign-in succeeds; scores, achievements and the UIs are printed.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// Reports and sign-in below succeed at once with no UI; the real plug-in can fail, be
        /// cancelled or call back later.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("gpg: score " + score + " -> " + board);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Print("gpg: achievement " + achievementID + " " + progress + "%");
            callback(true);
        }

        public void ShowAchievementsUI() { Engine.Print("gpg: achievements"); }
        public void ShowLeaderboardUI() { Engine.Print("gpg: leaderboards"); }
        public void ShowLeaderboardUI(string leaderboardId) { Engine.Print("gpg: leaderboard " + leaderboardId); }

        public void SignOut()
        {
            user.authenticated = false;
            Engine.Print("gpg: signed out");
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return authenticated ? "Player" : ""; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Print("gpg: sign in ok");
            callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { Success = 1, SuccessWithStale = 2, LicenseCheckFailed = -1, InternalError = -2, NotAuthorized = -3, VersionUpdateRequired = -4, Timeout = -5 }
}
