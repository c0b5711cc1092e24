using System.Collections.Generic;

/// <summary>
/// The client's own event bus: handlers are kept per event id and run at once, in registration
/// order, on the thread that sends. All event ids share one space, so each enum of them starts at
/// a hundred of its own.
/// </summary>
public static class EventSystem
{
    /// <summary>
    /// One multicast delegate per event id.
    /// </summary>
    private static Dictionary<int, onEventFunc> _funcList = new Dictionary<int, onEventFunc>();

    // The module argument only names the part of the client that registers or sends. Events are
    // matched on the id alone: NetManager sends its connect events as module 1 while GameManager
    // listens without one.
    public static void register(int nEvent, onEventFunc onfunc, int module = 0)
    {
        onEventFunc func;
        // A handler registered twice runs twice.
        _funcList.TryGetValue(nEvent, out func);
        _funcList[nEvent] = func + onfunc;
    }

    public static void unregEvent(int nEvent, onEventFunc onfunc, int module = 0)
    {
        onEventFunc func;
        if (!_funcList.TryGetValue(nEvent, out func))
        {
            return;
        }
        _funcList[nEvent] = func - onfunc;
    }

    public static void sendEvent(int nEvent, object param, int module = 0)
    {
        onEventFunc func;
        if (_funcList.TryGetValue(nEvent, out func) && func != null)
        {
            func(nEvent, param);
        }
    }

    public static void sendEvent<T1, T2>(int nEvent, T1 param, T2 module)
    {
        sendEvent(nEvent, (object)param);
    }
}
