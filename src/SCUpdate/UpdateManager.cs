using System;
using System.Collections.Generic;
using UnityEngine;

namespace SCUpdate
{
    /// <summary>
    /// Calls registered methods every frame, for static helpers such as FrameDelayCall and
    /// LinearTween that have no object of their own.
    /// </summary>
    public class UpdateManager : SingletonMonoBehaviorAutoCreateNoDestroy<UpdateManager>
    {
        private class UpdateObj
        {
            public Action call;
            public MonoBehaviour mn;
            public bool isMN;
            public int interval;
            public int wait;
        }

        private List<UpdateObj> updates = new List<UpdateObj>();

        /// <summary>
        /// interval is the number of frames skipped between two calls, 0 calls every frame. A call
        /// given a MonoBehaviour ends once that MonoBehaviour is destroyed.
        /// </summary>
        public static void AddUpdate(MonoBehaviour mn, int interval, Action call)
        {
            UpdateObj u = new UpdateObj();
            u.call = call;
            u.mn = mn;
            u.isMN = mn != null;
            u.interval = interval;
            instance.updates.Add(u);
        }

        void Update()
        {
            for (int i = 0; i < updates.Count; i++)
            {
                UpdateObj u = updates[i];
                if (u.isMN && u.mn == null)
                {
                    updates.RemoveAt(i);
                    i--;
                    continue;
                }

                if (u.wait > 0)
                {
                    u.wait--;
                    continue;
                }
                u.wait = u.interval;
                u.call();
            }
        }
    }
}
