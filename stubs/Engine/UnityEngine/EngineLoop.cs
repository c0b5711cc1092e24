// Stand-in for the engine's player loop: the scene's live objects, the frame order of script
// messages, deferred destruction and the actions other threads hand to the main thread.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> liveObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Queue<Action> posted = new Queue<Action>();
        static bool quitSent;
        static TextWriter logOutput;

        public const float FixedDeltaTime = 0.02f;

        public static bool QuitRequested { get; private set; }

        // Where Debug.Log lines go; the standard error stream unless the host sets another.
        public static TextWriter LogOutput
        {
            get { return logOutput ?? Console.Error; }
            set { logOutput = value; }
        }

        public static void Post(Action action)
        {
            lock (posted)
            {
                posted.Enqueue(action);
            }
        }

        public static void Step(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            RunPosted();
            Input.BeginFrame();

            RunStarts();
            // Unlike Unity, which caps the fixed steps of one frame through Time.maximumDeltaTime,
            // this loop runs as many 0.02 s steps as elapsed time needs, so a long frame runs them
            // all; with frames of 1/30 s it runs one or two per frame.
            while (Time.fixedTime + FixedDeltaTime <= Time.time)
            {
                Time.fixedTime += FixedDeltaTime;
                SendToRunning("FixedUpdate");
                Physics2D.Step(FixedDeltaTime);
            }
            SendToRunning("Update");
            Coroutines.Tick(false);
            Invokes.Tick();
            // Behaviours made during Update start before LateUpdate, as the engine's delayed start does.
            RunStarts();
            SendToRunning("LateUpdate");
            Renderer.UpdateVisibility();
            Coroutines.Tick(true);
            // Objects handed to Destroy during this frame are still present when WaitForEndOfFrame
            // coroutines resume here, whereas Unity destroys them before rendering and so before
            // end-of-frame coroutines run.
            RunDestroys();
            if (QuitRequested)
            {
                Shutdown();
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.onEnableSent && !b.destroyed)
                {
                    b.started = true;
                    Messages.Lifecycle(b, "Start");
                }
            }
        }

        public static void RunFor(float seconds, float frameTime = 1f / 30f)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime + frameTime * 0.5f < end)
            {
                Step(frameTime);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyGameObject(go);
                }
            }
            liveObjects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            lock (posted)
            {
                posted.Clear();
            }
            Coroutines.Clear();
            Invokes.Clear();
            Input.Reset();
            Time.Reset();
            PlayerPrefs.Unload();
            QuitRequested = false;
            quitSent = false;
        }

        public static void SendApplicationFocus(bool focus)
        {
            SendToActive("OnApplicationFocus", focus);
        }

        public static void SendApplicationPause(bool pause)
        {
            SendToActive("OnApplicationPause", pause);
        }

        // As in a player, a quit takes effect at the end of the frame that asked for it.
        internal static void RequestQuit()
        {
            QuitRequested = true;
        }

        // OnApplicationQuit, then the scene is torn down (OnDisable, OnDestroy), as the player does on exit.
        static void Shutdown()
        {
            if (quitSent)
            {
                return;
            }
            quitSent = true;
            SendToActive("OnApplicationQuit", null);
            foreach (GameObject root in Roots())
            {
                DestroyGameObject(root);
            }
        }

        static void RunPosted()
        {
            while (true)
            {
                Action action;
                lock (posted)
                {
                    if (posted.Count == 0)
                    {
                        return;
                    }
                    action = posted.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // A behaviour enabled while the pass runs gets the message from the next frame on.
        static void SendToRunning(string message)
        {
            List<MonoBehaviour> running = behaviours.FindAll(b => b.started && b.onEnableSent && !b.destroyed);
            foreach (MonoBehaviour b in running)
            {
                if (b.onEnableSent && !b.destroyed)
                {
                    Messages.Lifecycle(b, message);
                }
            }
        }

        static void SendToActive(string message, object value)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.m_GameObject.activeInHierarchy)
                {
                    Messages.Send(b, message, value);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            liveObjects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return liveObjects.ToArray();
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in liveObjects)
            {
                if (go.m_Transform.m_Parent == null && !go.destroyed)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.m_GameObject.isAsset)
            {
                return;
            }
            behaviours.Add(b);
            Refresh(b);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable in line with its enabled and active state.
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed || b.m_GameObject.isAsset)
            {
                return;
            }
            bool active = b.m_GameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Messages.Lifecycle(b, "Awake");
                if (b.destroyed)
                {
                    return;
                }
            }
            bool shouldRun = b.enabled && b.m_GameObject.activeInHierarchy;
            if (shouldRun && !b.onEnableSent)
            {
                b.onEnableSent = true;
                Messages.Lifecycle(b, "OnEnable");
            }
            else if (!shouldRun && b.onEnableSent)
            {
                b.onEnableSent = false;
                Messages.Lifecycle(b, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject root)
        {
            if (root.isAsset)
            {
                return;
            }
            foreach (GameObject go in Subtree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        Refresh(b);
                        if (!go.activeInHierarchy)
                        {
                            Coroutines.StopAll(b);
                        }
                    }
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root, list);
            return list;
        }

        static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                AddSubtree(child.m_GameObject, list);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in pendingDestroys.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    pendingDestroys.Remove(entry);
                    if (!entry.Key.destroyed)
                    {
                        entry.Key.DestroyNow();
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            List<GameObject> all = Subtree(root);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.onEnableSent)
                    {
                        b.onEnableSent = false;
                        Messages.Lifecycle(b, "OnDisable");
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.awoken && !b.destroyed)
                    {
                        Messages.Lifecycle(b, "OnDestroy");
                    }
                }
            }
            Transform parent = root.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(root.m_Transform);
                root.m_Transform.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                {
                    Forget(c);
                }
                go.destroyed = true;
                liveObjects.Remove(go);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently ignored in this stub; Unity refuses it as well
            // but logs an error saying to destroy the game object instead.
            if (c.destroyed || c is Transform)
            {
                return;
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Messages.Lifecycle(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Messages.Lifecycle(b, "OnDestroy");
                }
            }
            c.m_GameObject.components.Remove(c);
            Forget(c);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                behaviours.Remove(b);
                Coroutines.StopAll(b);
                Invokes.Cancel(b, null);
            }
        }
    }
}
