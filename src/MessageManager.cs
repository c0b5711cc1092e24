/*
 * Routes raw network replies to handlers by message id. register combines each handler into a
 * multicast delegate per id. unregister removes one handler, or all handlers when only the id is
 * given. receive invokes the combined delegate with the id and payload, and does nothing for ids
 * without handlers. The table is static, so it is shared by every caller.
 */
using System.Collections.Generic;

using UnityEngine;


// 网络消息接收

public class MessageManager
{
    /// <summary>
    /// Ids of the replies DataVipPackage parses (RechargeResponeEx, QueryDiscountGiftRespone,
    /// BuyRetDiscountGiftRespone).
    /// </summary>
    public enum TYPE_SELF_RES_PACKET
    {
        CMD_RECHARGE_RESULT_RESPONSE = 110366,
        CMD_QUERY_DISCOUNT_GIFT_RESPONSE = 110367,
        CMD_BUY_RET_DISCOUNT_GIFT_RESPONSE = 110368,
    }

    private static Dictionary<int, MessageHandle> _funcList = new Dictionary<int, MessageHandle>();
    private static MessageHandle getEventFunc(int nEvent)
    {
        MessageHandle func = null;
        if (!_funcList.TryGetValue(nEvent, out func))
        {
            return null;
        }

        return func;
    }

    public static void register(int nEvent, MessageHandle onfunc)
    {
        MessageHandle func = getEventFunc(nEvent);
        if (null == func)
        {
            _funcList[nEvent] = onfunc;
        }
        else
        {
            // Handlers for the same id run in the order they were registered.
            _funcList[nEvent] += onfunc;
        }
    }

    public static void unregister(int nEvent, MessageHandle onfunc)
    {
        MessageHandle func = getEventFunc(nEvent);
        if (null == func)
        {
            return;
        }

        // Removing the last handler leaves a null entry, which receive treats the same as no
        // handler.
        _funcList[nEvent] -= onfunc;
    }

    public static void unregister(int nEvent)
    {
        _funcList.Remove(nEvent);
    }

    public static void clear()
    {
        _funcList.Clear();
    }

    public static void receive(int nEvent, byte[] param)
    {
        MessageHandle func = getEventFunc(nEvent);
        if (null != func)
        {
            // Every handler receives the same byte array, so one handler that changes it affects
            // the handlers after it.
            func(nEvent, param);
        }
    }
}
