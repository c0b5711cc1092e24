/*
 * Runs one CState at a time against a shared context object. The current state registers event
 * handlers on the machine in OnInit; OnEvent calls the handler for an event id, and Update
 * forwards to the state's OnUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;
/// <summary>
/// 状态机
/// 这个状态机是可以setContext的状态机
/// </summary>
public class StateMachine
{
    public delegate void OnEventFunc(object param);
    private CState _CurState;
    /// <summary>
    /// Keys are boxed enum values, and Enum equality compares both type and value, so only the same
    /// enum type and member match.
    /// </summary>
    private Dictionary<System.Enum, OnEventFunc> _eventFuncList = new Dictionary<System.Enum, OnEventFunc>();
    private object _context;
    public StateMachine(object theContext)
    {
        _context = theContext;
    }

    public T getContext<T>() where T : class
    {
        return (_context as T);
    }

    /// <summary>
    /// Ignores null and the current state. Handlers are cleared before the old state's OnExit, so
    /// no event reaches the leaving state. The new state registers its own handlers in OnInit, and
    /// _CurState is assigned only after OnEnter returns.
    /// </summary>
    public void chgState(CState state)
    {
        if (state == null || state == _CurState)
        {
            return;
        }
        QWDebug.Log(state.id);
        _eventFuncList.Clear();

        if (_CurState != null)
            _CurState.OnExit();//当前星阵状态执行退出时，没必要再分发了，当前状态机的一些变量可能已经修改了  
        state.theMachine = this;
        state.OnInit();
        state.OnEnter();
        _CurState = state;
    }

    public void addEventFunc(System.Enum eventId, OnEventFunc func)
    {
        if (_eventFuncList == null)
        {
            _eventFuncList = new Dictionary<System.Enum, OnEventFunc>();
        }
        // Registering the same event id again replaces the earlier handler.
        _eventFuncList[eventId] = func;
    }

    public void Update()
    {
        if (_CurState != null)
        {
            _CurState.OnUpdate();
        }
    }

    /// <summary>
    /// Events with no current state or no registered handler are ignored silently.
    /// </summary>
    public void OnEvent(System.Enum eventId, object param = null)
    {
        if (_CurState == null || _eventFuncList == null)
        {
            return;
        }
        if (!_eventFuncList.ContainsKey(eventId))
        {
            return;
        }
        OnEventFunc func = _eventFuncList[eventId];
        if (func != null)
            func(param);
    }
}
