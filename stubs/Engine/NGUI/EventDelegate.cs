// Stand-in for NGUI's EventDelegate: a callback, or a target and a method name found by reflection when it runs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A named method is found by reflection up the base classes and must return void and take no
/// arguments; unlike NGUI's, there are no parameters and no one-shot delegates.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mMethodName != null && mTarget == null)
        {
            // The target was destroyed.
            return false;
        }
        if (mCallback == null && mMethodName != null)
        {
            MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
            if (method != null)
            {
                mCallback = (Callback)method.CreateDelegate(typeof(Callback), mTarget);
            }
        }
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    static MethodInfo FindMethod(System.Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (; type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(name, flags, null, System.Type.EmptyTypes, null);
            if (method != null && method.ReturnType == typeof(void))
            {
                return method;
            }
        }
        return null;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // A callback may add to or clear the list it was called from.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    // The same callback is not added twice.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del.mCallback != null && del.mCallback.Equals(callback))
            {
                return del;
            }
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }
}
