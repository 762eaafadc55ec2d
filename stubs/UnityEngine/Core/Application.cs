// Stand-ins for UnityEngine.Application, Time, Screen and Debug (and the RuntimePlatform and
// SystemLanguage enums). Time runs on the simulated clock of EngineHost.Frame; Debug and
// OpenURL print through EngineHost.Output.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        Japanese = 22,
        Portuguese = 28,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        /// <summary>Frames per simulated second; at 0 or below the stand-in runs 30.</summary>
        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it; Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string streamingAssetsPath { get { return Path.Combine(EngineHost.DataFolder, "StreamingAssets"); } }

        public static string persistentDataPath { get { return EngineHost.DataFolder; } }

        /// <summary>
        /// Fixed here; Unity returns the bundle version from the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// Always English here; Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void OpenURL(string url)
        {
            EngineHost.Output("[url] " + url);
        }

        /// <summary>Sends OnApplicationQuit and sets EngineHost.QuitRequested; the host stops its loop.</summary>
        public static void Quit()
        {
            EngineHost.Quit();
        }

        public static void LoadLevel(int index)
        {
            EngineHost.LoadLevel(index);
        }

        public static void LoadLevel(string name)
        {
            EngineHost.LoadLevel(name);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return EngineHost.LoadLevelAdditiveAsync(levelName);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        /// <summary>One FixedUpdate per frame, so the same as deltaTime.</summary>
        public static float fixedDeltaTime { get { return deltaTime; } }

        public static float unscaledDeltaTime { get { return deltaTime; } }

        public static float time { get { return (float)EngineHost.s_Time; } }

        public static float timeSinceLevelLoad { get { return (float)(EngineHost.s_Time - EngineHost.s_LevelLoadTime); } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity gives the current window size in pixels.
        /// </summary>
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }

        /// <summary>
        /// Always false here; Unity returns true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            EngineHost.Output(message != null ? message.ToString() : "Null");
        }

        public static void LogWarning(object message)
        {
            EngineHost.Output("[warning] " + (message != null ? message.ToString() : "Null"));
        }

        public static void LogError(object message)
        {
            EngineHost.Output("[error] " + (message != null ? message.ToString() : "Null"));
        }

        public static void LogException(Exception exception)
        {
            EngineHost.Output("[exception] " + exception);
        }
    }
}
