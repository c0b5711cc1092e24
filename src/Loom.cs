using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs work off the main thread; callers poll a flag from a coroutine to learn that it is done.
/// </summary>
public static class Loom
{
    public static void RunAsync(Action action)
    {
        ThreadPool.QueueUserWorkItem(state =>
        {
            // As in the engine, what a worker thread throws is logged and does not end the program.
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        });
    }
}
