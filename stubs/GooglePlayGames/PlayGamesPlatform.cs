// Stand-in for the Google Play Games plug-in, a sign-in service: there is no account here, so it
// refuses sign-in and answers false to every report. Not Google's code.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>Makes it Social's active platform.</summary>
        public static PlayGamesPlatform Activate()
        {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser { get; } = new User();
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);

        class User : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }
    }
}
