// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): each
// call prints one line and is answered by the active platform, or false while none is active.
// Not Unity's code.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get; } = new User();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Log("achievement " + achievementID + " " + progress);
            // With no platform set the callback gets false; in Unity, Social.Active falls back to
            // a built-in platform and is not left empty.
            if (Active == null) callback?.Invoke(false);
            else Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Log("score " + board + " " + score);
            if (Active == null) callback?.Invoke(false);
            else Active.ReportScore(score, board, callback);
        }

        class User : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Engine.Log("sign in");
                if (Active == null) callback?.Invoke(false);
                else Active.localUser.Authenticate(callback);
            }
        }
    }
}
