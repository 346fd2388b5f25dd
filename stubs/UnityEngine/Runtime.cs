// Stand-in for the Unity engine's runtime services (Time, Input, Application, Screen and their enums):
// only what the scripts in src/ call. Not Unity's code; the host (Engine) sets time and input each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>Scaled game time since the start.</summary>
        public static float time => (float)scaled;
        public static float realtimeSinceStartup => (float)real;
        internal static double scaled, real;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool down, up;
        internal static KeyCode key;
        internal static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }

        /// <summary>Level n is built at the end of the frame, from the host's list.</summary>
        public static void LoadLevel(int index)
        {
            Engine.Log("load level " + index);
            Engine.pendingLevel = index;
        }

        public static void OpenURL(string url) => Engine.Log("open " + url);

        public static void Quit()
        {
            Engine.Log("quit");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum SystemLanguage { English, Polish }
}
