using UnityEngine;

/// <summary>
/// The game's log front. The network and logic threads call it too, so it writes through
/// Debug.Log, which is safe from any thread. EnableLog is the debug panel's switch.
/// </summary>
public class Debuger
{
    public static bool EnableLog = true;

    public static void Log(string message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(string message)
    {
        if (EnableLog)
        {
            Debug.Log("[error] " + message);
        }
    }
}
