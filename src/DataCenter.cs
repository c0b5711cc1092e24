/*
 * Acts as a registry of DataModule instances, one per type, created on demand. getModule looks the
 * type up under a lock and creates it with addModule, which calls the module's init, when it is
 * missing. releaseModule releases one module and forgets it. release calls release on every module
 * but keeps them registered. clear calls each module's clear, such as when switching accounts.
 */
using System;
using System.Collections.Generic;


public class DataCenter : Singleton<DataCenter>
{
    /// <summary>
    /// Keyed by Type.ToString(), which gives the namespace-qualified type name.
    /// </summary>
    private Dictionary<string, DataModule> _moduleList = new Dictionary<string, DataModule>();

    protected override void init()
    {
        onInit();
    }

    /// <summary>
    /// 初始化函数
    /// </summary>
    public void onInit()
    {
        // Drops every entry without calling release on it.
        _moduleList.Clear();
    }

    /// <summary>
    /// 添加数据模块
    /// </summary>
    private T addModule<T>() where T : DataModule, new()
    {
        Type typeInfo = typeof(T);
        if (_moduleList.ContainsKey(typeInfo.ToString()))
        {
            return getModule<T>();
        }

        T module = new T();
        // init runs before the module is stored, so its message handlers are registered by the
        // time getModule returns it. The bool it returns is not checked.
        module.init();

        _moduleList[typeInfo.ToString()] =  module;

        return module;
    }

    /// <summary>
    /// 获取数据模块
    /// </summary>
    public static T getModule<T>() where T : DataModule, new()
    {
        if (Singleton<DataCenter>.instance == null)
        {
            return null;
        }

        DataModule module = null;
        // The lookup and the creation both happen under this lock, so two callers holding it
        // cannot create the same module twice.
        lock (Singleton<DataCenter>.instance._moduleList)
        {
            Type typeInfo = typeof(T);
            if (!Singleton<DataCenter>.instance._moduleList.TryGetValue(typeInfo.ToString(), out module))
            {
                module = Singleton<DataCenter>.instance.addModule<T>();
            }
        }
        return module as T;
    }

    public static void releaseModule<T>() where T : DataModule, new()
    {
        DataModule module = null;
        Type typeInfo = typeof(T);
        if (Singleton<DataCenter>.instance._moduleList.TryGetValue(typeInfo.ToString(), out module))
        {
            // After release and removal, the next getModule for this type builds and initialises a
            // new instance.
            module.release();
            Singleton<DataCenter>.instance._moduleList.Remove(typeInfo.ToString());
        }
    }


    /// <summary>
    /// 释放内存
    /// </summary>
    public static void release()
    {
        // Modules stay in the dictionary after this call, so getModule can still return an already
        // released module.
        foreach (KeyValuePair<string, DataModule> pair in Singleton<DataCenter>.instance._moduleList)
        {
            if (pair.Value != null)
            {
                pair.Value.release();
            }
        }
    }
	
    /// <summary>
    /// 方便切换帐号
    /// </summary>
    public static void clear()
    {
        // Only cached data is reset. Message registrations stay in place.
        foreach (KeyValuePair<string, DataModule> pair in Singleton<DataCenter>.instance._moduleList)
        {
            if (pair.Value != null)
            {
                pair.Value.clear();
            }
        }
    }
}
