/*
 * Generic lazy singleton: the first read of instance finds T's parameterless constructor, public
 * or not, by reflection and invokes it.
 */
using UnityEngine;
using System;
using System.Reflection;


public class Singleton<T> where T : class
{

    private static T s_instance;

    protected Singleton()
    {
        // init runs inside the base constructor, before the derived constructor body and before
        // s_instance is assigned, so an override must not read this type's own instance.
        init();
    }

    public static T instance
    {
        get
        {
            if (s_instance == null)
            {
                Type t = (typeof(T));
                ConstructorInfo ctors = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, new ParameterModifier[] { });
                s_instance = (T)ctors.Invoke(new object[] { });

            }
            return s_instance;
        }

    }

    protected virtual void init() { }

    static private bool testPubConstructor()
    {
        if (Application.isEditor)
        {
            Type t = (typeof(T));
            ConstructorInfo ctors = t.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, new Type[] { }, new ParameterModifier[] { });
        }

        return true;
    }
}
