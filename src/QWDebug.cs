/// <summary>
/// The client's log, handed on to the engine's.
/// </summary>
public static class QWDebug
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }
}
