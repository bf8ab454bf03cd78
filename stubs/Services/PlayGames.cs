// Stand-in for the Google Play Games plugin: an in-memory games service. Activate() makes it the
// Social platform; signing in succeeds unless the environment variable PLAY_GAMES_OFFLINE is "1"
// (read at every sign-in). While signed in, reported scores and achievement progress are kept in
// Scores / Achievements (last value per id) and answered with true. Everything is logged.
// Below it, empty placeholders for the plugin's other types that scripts only name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile : IUserProfile
    {
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName; id = playerId; AvatarURL = avatarUrl;
        }
        public string userName { get; }
        public string id { get; }
        public string AvatarURL { get; }
    }

    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        internal PlayGamesLocalUser() : base("Local Player", "local-player", "") { }
        public bool authenticated { get; private set; }

        /// <summary>
        /// Sign-in here only reads an environment variable and never contacts anything, unlike the
        /// plugin, which signs in through Play Games services.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            bool offline = Environment.GetEnvironmentVariable("PLAY_GAMES_OFFLINE") == "1";
            if (!offline) authenticated = true;
            Debug.Log(offline ? "[Play Games] sign-in failed: service unreachable" : "[Play Games] signed in as " + userName);
            callback?.Invoke(!offline);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void Activate()
        {
            Social.Active = Instance;
            Debug.Log("[Play Games] activated as the social platform");
        }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public ILocalUser localUser => user;
        public Dictionary<string, long> Scores { get; } = new Dictionary<string, long>();
        public Dictionary<string, double> Achievements { get; } = new Dictionary<string, double>();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) Achievements[achievementID] = progress;
            Debug.Log("[Play Games] achievement " + achievementID + " progress " + progress + (ok ? " recorded" : " rejected: not signed in"));
            callback?.Invoke(ok);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) Scores[board] = score;
            Debug.Log("[Play Games] score " + score + " for board " + board + (ok ? " recorded" : " rejected: not signed in"));
            callback?.Invoke(ok);
        }

        /// <summary>
        /// Both UI calls only write a log line here, whereas the plugin opens the Play Games
        /// leaderboard or achievements screen.
        /// </summary>
        public void ShowLeaderboardUI() => Debug.Log("[Play Games] showing leaderboards");
        public void ShowAchievementsUI() => Debug.Log("[Play Games] showing achievements");
    }

    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
    public enum ResponseStatus { Success = 1, SuccessWithStale = 2, LicenseCheckFailed = -1, InternalError = -2, NotAuthorized = -3, VersionUpdateRequired = -4, Timeout = -5 }
    public enum CommonStatusCodes { Success = 0, SignInRequired = 4, NetworkError = 7, InternalError = 8, Timeout = 15, Canceled = 16 }
    public enum Gravity { Top, Bottom, Left, Right, CenterHorizontal }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public class NearbyConnectionConfiguration { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger { }
}

namespace GooglePlayGames.Native
{
    public static class NativeServices { }
}

namespace GooglePlayGames.Native.Cwrapper
{
    public static class Types { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
