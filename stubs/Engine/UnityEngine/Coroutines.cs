// Stand-in for Unity's coroutine scheduler and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;

        internal int yieldFrame;
        internal float resumeTime;
        internal bool waitSeconds;
        internal bool atEndOfFrame;
        internal Coroutine waitCoroutine;
        internal WWW waitWww;

        internal Coroutine()
        {
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.methodName = methodName;
            running.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Coroutine c)
        {
            c.waitSeconds = false;
            c.atEndOfFrame = false;
            c.waitCoroutine = null;
            c.waitWww = null;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || c.finished)
            {
                Finish(c);
                // The engine resumes a coroutine that waits on this one as soon as it ends.
                foreach (Coroutine waiter in running.ToArray())
                {
                    if (waiter.waitCoroutine == c && !waiter.owner.destroyed && waiter.owner.m_GameObject.activeInHierarchy)
                    {
                        Advance(waiter);
                    }
                }
                return;
            }
            c.yieldFrame = Time.frameCount;
            object current = c.routine.Current;
            if (current is WaitForSeconds)
            {
                c.waitSeconds = true;
                c.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.atEndOfFrame = true;
            }
            else if (current is Coroutine)
            {
                c.waitCoroutine = (Coroutine)current;
            }
            else if (current is WWW)
            {
                c.waitWww = (WWW)current;
            }
            else if (current is IEnumerator)
            {
                c.waitCoroutine = Start(c.owner, (IEnumerator)current, null);
            }
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.atEndOfFrame != endOfFrame)
            {
                return false;
            }
            if (c.atEndOfFrame)
            {
                return true;
            }
            if (c.waitCoroutine != null)
            {
                return c.waitCoroutine.finished;
            }
            if (c.waitWww != null)
            {
                return c.waitWww.isDone;
            }
            return Time.frameCount > c.yieldFrame && (!c.waitSeconds || Time.time >= c.resumeTime);
        }

        // Resumes every coroutine whose wait is over; endOfFrame selects WaitForEndOfFrame ones.
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.m_GameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                {
                    Advance(c);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == owner && c.methodName != null && c.methodName == methodName)
                {
                    Finish(c);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == owner && c.routine == routine)
                {
                    Finish(c);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.owner == owner)
            {
                Finish(routine);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    Finish(c);
                }
            }
        }

        internal static void Clear()
        {
            running.Clear();
        }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float due;
            internal float repeatRate;
        }

        static readonly List<Entry> pending = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            Entry e = new Entry();
            e.owner = owner;
            e.methodName = methodName;
            e.due = Time.time + time;
            e.repeatRate = repeatRate;
            pending.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            pending.RemoveAll(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return pending.Exists(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
        }

        internal static void Tick()
        {
            foreach (Entry e in pending.ToArray())
            {
                if (!pending.Contains(e) || Time.time < e.due)
                {
                    continue;
                }
                if (e.owner.destroyed)
                {
                    pending.Remove(e);
                    continue;
                }
                if (e.repeatRate > 0f)
                {
                    e.due += e.repeatRate;
                }
                else
                {
                    pending.Remove(e);
                }
                if (!Messages.Invoke(e.owner, e.methodName))
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                }
            }
        }

        internal static void Clear()
        {
            pending.Clear();
        }
    }
}
