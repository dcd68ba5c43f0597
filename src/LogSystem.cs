/*
 * Static forwards to Unity's Debug log at info, warning and error level; the Format variants build
 * the text with string.Format first, which throws on a malformed format.
 */
using UnityEngine;

/// <summary>
/// 日志
/// </summary>
public class LogSystem
{
    public static void LogFormat(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }
}
