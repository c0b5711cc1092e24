// Stand-in for the engine's script messages: methods found by name through reflection, at any
// access level, up the class hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            lock (cache)
            {
                cache[key] = found;
            }
            return found;
        }

        static object Call(MethodInfo m, MonoBehaviour target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // A lifecycle message; a Start that is a coroutine runs as one.
        internal static void Lifecycle(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                return;
            }
            IEnumerator routine = Call(m, target, null) as IEnumerator;
            if (routine != null && target.m_GameObject.activeInHierarchy)
            {
                target.StartCoroutine(routine);
            }
        }

        // Calls name(value) or, failing that, name() on the target; false when it has neither.
        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Call(m, target, new object[] { value });
                return true;
            }
            m = Find(target.GetType(), name, 0);
            if (m != null)
            {
                Call(m, target, null);
                return true;
            }
            return false;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                {
                    received |= Send(b, name, value);
                }
            }
            return received;
        }

        internal static bool Invoke(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            Call(m, target, null);
            return true;
        }

        internal static IEnumerator CallForCoroutine(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return Call(m, target, new object[] { value }) as IEnumerator;
            }
            m = Find(target.GetType(), name, 0);
            if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return Call(m, target, null) as IEnumerator;
            }
            return null;
        }
    }
}
