/*
 * Forwards messages and exceptions to the matching UnityEngine.Debug calls, so callers log through
 * one static type; Object here resolves to System.Object.
 */
using System;

public sealed class DebugTool
{
	public DebugTool ()
	{
		
	}

    public static void Log(Object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogWaring(Object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }


    public static void LogError(Object message)
    {
        UnityEngine.Debug.LogError(message);
    }

    public static void LogException(System.Exception e)
    {
        UnityEngine.Debug.LogException(e);
    }


}
