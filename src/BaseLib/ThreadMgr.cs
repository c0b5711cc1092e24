using System;
using System.Collections.Generic;
using System.Threading;

namespace BaseLib
{
    /// <summary>
    /// Runs each procedure on a thread of its own, one pass after another, until bQuit is set.
    /// </summary>
    public static class ThreadMgr
    {
        private const int SLEEP_TIME = 10;

        public static volatile bool bQuit = false;
        private static List<Thread> _threadList = new List<Thread>();

        public static void createThread(Func<TRHEAD_RESULT> func)
        {
            Thread thread = new Thread(() =>
            {
                while (!bQuit)
                {
                    if (func() == TRHEAD_RESULT.SLEEP)
                        Thread.Sleep(SLEEP_TIME);
                }
            });
            // A thread left running must not keep the process alive after the game has quit.
            thread.IsBackground = true;
            _threadList.Add(thread);
            thread.Start();
        }

        /// <summary>
        /// Stops every thread and waits until each has finished its current pass.
        /// </summary>
        public static void release()
        {
            bQuit = true;
            for (int i = 0, nMax = _threadList.Count; i < nMax; i++)
            {
                _threadList[i].Join();
            }
            _threadList.Clear();
        }
    }
}
