/*
 * A global-namespace Debug that takes the place of UnityEngine.Debug: files that import
 * UnityEngine and write plain Debug reach this class, because a type in the global namespace is
 * found before imported ones. The two properties forward to Unity, while every drawing and logging
 * method has an empty body and is marked Conditional, so its call sites build only when
 * DEF_DISABLE_DEBUGLOG is defined.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class Debug
{
    public static bool developerConsoleVisible
    {
        // Fully qualified because plain Debug here would name this class and the property would
        // call itself.
        get { return UnityEngine.Debug.developerConsoleVisible; }
        set { UnityEngine.Debug.developerConsoleVisible = value; }
    }

    public static bool isDebugBuild
    {
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    /// <summary>
    /// Without DEF_DISABLE_DEBUGLOG defined, calls to this and each method below are dropped
    /// together with their argument expressions, so building a message string for Log costs
    /// nothing; with it defined, the calls stay but still do nothing.
    /// </summary>
    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void Break() { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void ClearDeveloperConsole() { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DebugBreak() { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawLine(Vector3 start, Vector3 end) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawRay(Vector3 start, Vector3 dir) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void Log(object message)
    {
    }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void Log(object message, UnityEngine.Object context)
    {
    }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogError(object message)
    {
    }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogError(object message, UnityEngine.Object context)
    {
    }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogException(Exception exception) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogException(Exception exception, UnityEngine.Object context) { }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogWarning(object message)
    {
    }

    [Conditional("DEF_DISABLE_DEBUGLOG")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
    }
}
