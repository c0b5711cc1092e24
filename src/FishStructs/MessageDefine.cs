/*
 * Defines the wire messages for a game server. Each class derives from MsgHead, sets its
 * protocol_id in its parameterless constructor, and converts itself to and from a ByteArray.
 * packData writes the header, then every field in a fixed order, then the tail; getData reads the
 * header, then the same fields in the same order, so the two methods of a class must always be
 * edited together. List messages put a uint count before their entries. In every request/response
 * pair here the response id is the request id plus 100000, for example 10014 and 110014.
 */
using System.Collections.Generic;

namespace FishStructs
{
/// <summary>
/// Carries a list of shop entries. Each ShopInfo is written as eleven consecutive values with no
/// per-entry length or separator, so a reader finds the start of the next entry only by consuming
/// exactly the same field types in the same order.
/// </summary>
public class ObjectShopListRespone : MsgHead
{
    /// <summary>
    /// Starts empty rather than null, so packData on a freshly built object writes a count of 0 and
    /// no entries instead of failing.
    /// </summary>
    public List<ShopInfo> shop_list = new List<ShopInfo>();

    /// <summary>
    /// The parameterless constructor is the one that sets protocol_id, so build outgoing messages
    /// with it before calling packData.
    /// </summary>
    public ObjectShopListRespone()
    {
        protocol_id = 110080;
    }
    
    /// <summary>
    /// Decodes buf at once, starting the ByteArray with 0 as its second argument. This constructor
    /// does not assign protocol_id itself, so the object carries only what getHeader and the field
    /// reads below leave in it.
    /// </summary>
    public ObjectShopListRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Layout is header, uint entry count, each entry field by field, then tail. For a list of
    /// three shops this writes the count 3 followed by 33 field values. The per-item write order
    /// must match the read order in getData exactly.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        // List.Count is never negative, so the cast to uint keeps its value unchanged.
        uint item_count = (uint)shop_list.Count;
        ba.write(item_count);
        foreach (ShopInfo item in shop_list){
            ba.write(item.item_typeid);
            ba.write(item.type);
            ba.write(item.pos);
            ba.write(item.item_label);
            ba.write(item.currency);
            ba.write(item.price);
            ba.write(item.discount);
            ba.write(item.reward_coin);
            ba.write(item.term);
            ba.write(item.describe);
            ba.write(item.percentage);
        }
        packTail(ba);
    }

    /// <summary>
    /// Reads the header, the count, then that many entries in packData's field order. It stops
    /// after the last entry and reads no tail. Entries are appended to shop_list, so calling
    /// getData twice on one instance keeps the entries from both calls.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        uint item_count = 0;
        ba.read(ref item_count);
        // A count of 0 skips the loop and leaves shop_list as it was. A count of 2 runs two
        // iterations and appends two new entries.
        for (uint i = 0; i < item_count; i++)
        {
            // A new ShopInfo is created on each pass, so every list slot holds its own object and
            // later reads cannot overwrite earlier entries.
            ShopInfo item = new ShopInfo();
            ba.read(ref item.item_typeid);
            ba.read(ref item.type);
            ba.read(ref item.pos);
            ba.read(ref item.item_label);
            ba.read(ref item.currency);
            ba.read(ref item.price);
            ba.read(ref item.discount);
            ba.read(ref item.reward_coin);
            ba.read(ref item.term);
            ba.read(ref item.describe);
            ba.read(ref item.percentage);
            shop_list.Add(item);
        }
    }
}

/// <summary>
/// Request id 10014, paired by id with OnLineTimeRespone (110014). Its body is one uint, uin.
/// </summary>
public class OnLineTimeRequest : MsgHead
{
    public uint uin;

    public OnLineTimeRequest()
    {
        protocol_id = 10014;
    }
    
    /// <summary>
    /// Same decode path as the other byte[] constructors: header, then uin.
    /// </summary>
    public OnLineTimeRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110014. Its body is two uints, id then online_time. Both have the same type, so
/// swapping their order in only one of the two methods would silently exchange the values instead
/// of failing.
/// </summary>
public class OnLineTimeRespone : MsgHead
{
    public uint id;
    public uint online_time;

    public OnLineTimeRespone()
    {
        protocol_id = 110014;
    }
    
    public OnLineTimeRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(id);
        ba.write(online_time);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref id);
        ba.read(ref online_time);
    }
}

/// <summary>
/// Request id 10301, paired with OrderBroadcastRespone (110301). Its body is one uint, uin.
/// </summary>
public class OrderBroadcastRequest : MsgHead
{
    public uint uin;

    public OrderBroadcastRequest()
    {
        protocol_id = 10301;
    }
    
    public OrderBroadcastRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response that carries a uint count followed by that many OrderBroadcastInfo entries.
/// </summary>
public class OrderBroadcastRespone : MsgHead
{
    /// <summary>
    /// Starts empty, so an unfilled response packs as a count of 0.
    /// </summary>
    public List<OrderBroadcastInfo> vecOrderBroadcast = new List<OrderBroadcastInfo>();

    public OrderBroadcastRespone()
    {
        protocol_id = 110301;
    }
    
    public OrderBroadcastRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Each entry is written as nick, time, itemId. For two entries the body is the count 2
    /// followed by six values.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        uint vecOrderBroadcast_count = (uint)vecOrderBroadcast.Count;
        ba.write(vecOrderBroadcast_count);
        foreach (OrderBroadcastInfo item in vecOrderBroadcast){
            ba.write(item.nick);
            ba.write(item.time);
            ba.write(item.itemId);
        }
        packTail(ba);
    }

    /// <summary>
    /// Mirrors packData. Decoded entries are appended to any already in vecOrderBroadcast.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        uint vecOrderBroadcast_count = 0;
        ba.read(ref vecOrderBroadcast_count);
        for (uint i = 0; i < vecOrderBroadcast_count; i++)
        {
            // A fresh OrderBroadcastInfo per iteration keeps the list entries independent of one
            // another.
            OrderBroadcastInfo item = new OrderBroadcastInfo();
            ba.read(ref item.nick);
            ba.read(ref item.time);
            ba.read(ref item.itemId);
            vecOrderBroadcast.Add(item);
        }
    }
}

/// <summary>
/// Request id 10079, paired with OrderInfoRespone (110079). Its body is one uint, uin.
/// </summary>
public class OrderInfoRequest : MsgHead
{
    public uint uin;

    public OrderInfoRequest()
    {
        protocol_id = 10079;
    }
    
    public OrderInfoRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response that carries a counted list of OrderInfo entries.
/// </summary>
public class OrderInfoRespone : MsgHead
{
    public List<OrderInfo> order_list = new List<OrderInfo>();

    public OrderInfoRespone()
    {
        protocol_id = 110079;
    }
    
    public OrderInfoRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Each entry is written as item_name, order_time, status, order_id, after a uint count taken
    /// from order_list.Count.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        uint order_list_count = (uint)order_list.Count;
        ba.write(order_list_count);
        foreach (OrderInfo item in order_list){
            ba.write(item.item_name);
            ba.write(item.order_time);
            ba.write(item.status);
            ba.write(item.order_id);
        }
        packTail(ba);
    }

    /// <summary>
    /// Reads the count, then builds one OrderInfo per iteration in the same four-field order and
    /// appends it. A count of 0 adds nothing.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        uint order_list_count = 0;
        ba.read(ref order_list_count);
        for (uint i = 0; i < order_list_count; i++)
        {
            OrderInfo item = new OrderInfo();
            ba.read(ref item.item_name);
            ba.read(ref item.order_time);
            ba.read(ref item.status);
            ba.read(ref item.order_id);
            order_list.Add(item);
        }
    }
}

/// <summary>
/// Response id 110026, with no request class in this file. Its body is four uints in a fixed order:
/// score, ranking, lefttime, cost.
/// </summary>
public class OutCompetRespone : MsgHead
{
    public uint score;
    public uint ranking;
    public uint lefttime;
    public uint cost;

    public OutCompetRespone()
    {
        protocol_id = 110026;
    }
    
    public OutCompetRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// All four fields have the same type, so their order here and in getData is the only thing
    /// that keeps them apart on the wire.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(score);
        ba.write(ranking);
        ba.write(lefttime);
        ba.write(cost);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref score);
        ba.read(ref ranking);
        ba.read(ref lefttime);
        ba.read(ref cost);
    }
}

/// <summary>
/// Request id 10003, paired with OutGameRespone (110003). Its body is one uint, uin.
/// </summary>
public class OutGameRequest : MsgHead
{
    public uint uin;

    public OutGameRequest()
    {
        protocol_id = 10003;
    }
    
    public OutGameRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110003. It has the same single-uin body as its request, so only protocol_id tells
/// the two apart.
/// </summary>
public class OutGameRespone : MsgHead
{
    public uint uin;

    public OutGameRespone()
    {
        protocol_id = 110003;
    }
    
    public OutGameRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Request id 10203, paired with PayResultRespone. Six string fields and one uint. The strings
/// start as string.Empty, so packing a new object never hands ByteArray a null string.
/// </summary>
public class PayResultRequest : MsgHead
{
    public string orderid = string.Empty;
    public uint mz;
    public string md5 = string.Empty;
    public string oid = string.Empty;
    public string spid = string.Empty;
    public string zdy = string.Empty;
    public string spuid = string.Empty;

    public PayResultRequest()
    {
        protocol_id = 10203;
    }
    
    public PayResultRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Wire order is orderid, mz, md5, oid, spid, zdy, spuid. The uint mz sits between two strings,
    /// so moving it in only one method would shift every later field.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(orderid);
        ba.write(mz);
        ba.write(md5);
        ba.write(oid);
        ba.write(spid);
        ba.write(zdy);
        ba.write(spuid);
        packTail(ba);
    }

    /// <summary>
    /// Reads in exactly packData's order. Each ref read replaces the field's string.Empty default.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref orderid);
        ba.read(ref mz);
        ba.read(ref md5);
        ba.read(ref oid);
        ba.read(ref spid);
        ba.read(ref zdy);
        ba.read(ref spuid);
    }
}

/// <summary>
/// Response id 110203. Its result is a string, not a numeric code, so it is written through the
/// string overload of ba.write.
/// </summary>
public class PayResultRespone : MsgHead
{
    public string result = string.Empty;

    public PayResultRespone()
    {
        protocol_id = 110203;
    }
    
    public PayResultRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
    }
}

/// <summary>
/// Request id 11044, paired with PaymentWallOrderRespone (111044). Field types on the wire go uint,
/// uint, string, string, uint.
/// </summary>
public class PaymentWallOrderRequest : MsgHead
{
    public uint uin;
    public uint amount;
    public string channel = string.Empty;
    public string deviceid = string.Empty;
    public uint source;

    public PaymentWallOrderRequest()
    {
        protocol_id = 11044;
    }
    
    public PaymentWallOrderRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// The order uin, amount, channel, deviceid, source must match getData. The ba.write overload
    /// used for each field is chosen at compile time from the field's declared type.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        ba.write(amount);
        ba.write(channel);
        ba.write(deviceid);
        ba.write(source);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
        ba.read(ref amount);
        ba.read(ref channel);
        ba.read(ref deviceid);
        ba.read(ref source);
    }
}

/// <summary>
/// Response id 111044. Unlike most result fields here, result is a signed int, so it goes through
/// the int overload rather than the uint one.
/// </summary>
public class PaymentWallOrderRespone : MsgHead
{
    public int result;
    public string orderId = string.Empty;

    public PaymentWallOrderRespone()
    {
        protocol_id = 111044;
    }
    
    public PaymentWallOrderRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// result is written before orderId, and getData reads them in the same order.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        ba.write(orderId);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
        ba.read(ref orderId);
    }
}

/// <summary>
/// Request id 11045, paired with PaymentWallResultRespone (111045). All eight fields are strings,
/// amount included, so none of them goes through a numeric overload.
/// </summary>
public class PaymentWallResultRequest : MsgHead
{
    public string uid = string.Empty;
    public string goodsid = string.Empty;
    public string slength = string.Empty;
    public string speriod = string.Empty;
    public string type = string.Empty;
    public string sig = string.Empty;
    public string amount = string.Empty;
    public string sigData = string.Empty;

    public PaymentWallResultRequest()
    {
        protocol_id = 11045;
    }
    
    public PaymentWallResultRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Eight string writes in declaration order. Because every field has the same type, any
    /// reordering would go unnoticed at compile time.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uid);
        ba.write(goodsid);
        ba.write(slength);
        ba.write(speriod);
        ba.write(type);
        ba.write(sig);
        ba.write(amount);
        ba.write(sigData);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uid);
        ba.read(ref goodsid);
        ba.read(ref slength);
        ba.read(ref speriod);
        ba.read(ref type);
        ba.read(ref sig);
        ba.read(ref amount);
        ba.read(ref sigData);
    }
}

/// <summary>
/// Response id 111045. Its body is one signed int, result.
/// </summary>
public class PaymentWallResultRespone : MsgHead
{
    public int result;

    public PaymentWallResultRespone()
    {
        protocol_id = 111045;
    }
    
    public PaymentWallResultRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
    }
}

/// <summary>
/// Request id 11000, paired with PingClientRechargeRespone (111000).
/// </summary>
public class PingClientRechargeRequest : MsgHead
{
    public string uid = string.Empty;
    public uint money;
    public string channel = string.Empty;
    public string clientip = string.Empty;
    public string extra = string.Empty;

    public PingClientRechargeRequest()
    {
        protocol_id = 11000;
    }
    
    public PingClientRechargeRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// The wire order puts money first and uid second, which differs from the field declaration
    /// order. getData follows this wire order, so keep the two methods in step rather than matching
    /// the declarations.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(money);
        ba.write(uid);
        ba.write(channel);
        ba.write(clientip);
        ba.write(extra);
        packTail(ba);
    }

    /// <summary>
    /// Reads money before uid, matching packData and not the order of the fields above.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref money);
        ba.read(ref uid);
        ba.read(ref channel);
        ba.read(ref clientip);
        ba.read(ref extra);
    }
}

/// <summary>
/// Response id 111000. Its body is a uint result followed by a string data.
/// </summary>
public class PingClientRechargeRespone : MsgHead
{
    public uint result;
    public string data = string.Empty;

    public PingClientRechargeRespone()
    {
        protocol_id = 111000;
    }
    
    public PingClientRechargeRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        ba.write(data);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
        ba.read(ref data);
    }
}

/// <summary>
/// Request id 11001, paired with PingPayResultRespone (111001). Its whole body is one string, data.
/// </summary>
public class PingPayResultRequest : MsgHead
{
    public string data = string.Empty;

    public PingPayResultRequest()
    {
        protocol_id = 11001;
    }
    
    public PingPayResultRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(data);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref data);
    }
}

/// <summary>
/// Response id 111001. Its body is one string, result.
/// </summary>
public class PingPayResultRespone : MsgHead
{
    public string result = string.Empty;

    public PingPayResultRespone()
    {
        protocol_id = 111001;
    }
    
    public PingPayResultRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
    }
}

/// <summary>
/// Response id 110007, with no request class in this file. flag is a short while gunid is a uint,
/// which is the opposite of PlayerJoinRespone, where gunid is a short.
/// </summary>
public class PlayerInfoChangeRespone : MsgHead
{
    public uint uin;
    public short flag;
    public uint score;
    public uint bullet;
    public uint gunid;

    public PlayerInfoChangeRespone()
    {
        protocol_id = 110007;
    }
    
    public PlayerInfoChangeRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Order is uin, flag, score, bullet, gunid. The short flag goes through the short overload, so
    /// changing its type changes the body layout.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        ba.write(flag);
        ba.write(score);
        ba.write(bullet);
        ba.write(gunid);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
        ba.read(ref flag);
        ba.read(ref score);
        ba.read(ref bullet);
        ba.read(ref gunid);
    }
}

/// <summary>
/// Response id 110006. gunid is declared short here, so it uses the short overload of write and
/// read, unlike the uint gunid in PlayerInfoChangeRespone.
/// </summary>
public class PlayerJoinRespone : MsgHead
{
    public uint uin;
    public string name = string.Empty;
    public uint seatid;
    public uint bullet;
    public short gunid;
    public uint score;

    public PlayerJoinRespone()
    {
        protocol_id = 110006;
    }
    
    public PlayerJoinRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Order is uin, name, seatid, bullet, gunid, score. The string name comes second, so every
    /// field after it is located only after reading the whole string.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        ba.write(name);
        ba.write(seatid);
        ba.write(bullet);
        ba.write(gunid);
        ba.write(score);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
        ba.read(ref name);
        ba.read(ref seatid);
        ba.read(ref bullet);
        ba.read(ref gunid);
        ba.read(ref score);
    }
}

/// <summary>
/// Message id 1010. Its body is one uint, error_code.
/// </summary>
public class ProxyNotifyHeartRequest : MsgHead
{
    public uint error_code;

    public ProxyNotifyHeartRequest()
    {
        protocol_id = 1010;
    }
    
    public ProxyNotifyHeartRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(error_code);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref error_code);
    }
}

/// <summary>
/// Request id 10037, paired with PvpRoomGetRewardRespone (110037). Its body is one uint, uin.
/// </summary>
public class PvpRoomGetRewardRequest : MsgHead
{
    public uint uin;

    public PvpRoomGetRewardRequest()
    {
        protocol_id = 10037;
    }
    
    public PvpRoomGetRewardRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110037. Its body is one uint, flag.
/// </summary>
public class PvpRoomGetRewardRespone : MsgHead
{
    public uint flag;

    public PvpRoomGetRewardRespone()
    {
        protocol_id = 110037;
    }
    
    public PvpRoomGetRewardRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(flag);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref flag);
    }
}

/// <summary>
/// Assigned id 10038; no other class in this file uses that value. Its body is three uints followed
/// by a string.
/// </summary>
public class PvpRoomOutRespone : MsgHead
{
    public uint flag;
    public uint self_score;
    public uint other_score;
    public string other_name = string.Empty;

    public PvpRoomOutRespone()
    {
        protocol_id = 10038;
    }
    
    public PvpRoomOutRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Order is flag, self_score, other_score, other_name. The string comes last, so the uint
    /// fields sit before any string data on the wire.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(flag);
        ba.write(self_score);
        ba.write(other_score);
        ba.write(other_name);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref flag);
        ba.read(ref self_score);
        ba.read(ref other_score);
        ba.read(ref other_name);
    }
}

/// <summary>
/// Request id 10036, paired with PvpRoomStatusRespone (110036). Its body is one uint, uin.
/// </summary>
public class PvpRoomStatusRequest : MsgHead
{
    public uint uin;

    public PvpRoomStatusRequest()
    {
        protocol_id = 10036;
    }
    
    public PvpRoomStatusRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110036. Its body is one uint, status.
/// </summary>
public class PvpRoomStatusRespone : MsgHead
{
    public uint status;

    public PvpRoomStatusRespone()
    {
        protocol_id = 110036;
    }
    
    public PvpRoomStatusRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(status);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref status);
    }
}

/// <summary>
/// Request id 10040, paired with PvpRoomWaitStopRespone (110040). Its body is one uint, uin.
/// </summary>
public class PvpRoomWaitStopRequest : MsgHead
{
    public uint uin;

    public PvpRoomWaitStopRequest()
    {
        protocol_id = 10040;
    }
    
    public PvpRoomWaitStopRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110040. Its body is one uint, flag.
/// </summary>
public class PvpRoomWaitStopRespone : MsgHead
{
    public uint flag;

    public PvpRoomWaitStopRespone()
    {
        protocol_id = 110040;
    }
    
    public PvpRoomWaitStopRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(flag);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref flag);
    }
}

/// <summary>
/// Request id 11023, paired with QiHooClientPayResponse (111023). Its body is a string uid, then a
/// uint money.
/// </summary>
public class QiHooClientPayRequest : MsgHead
{
    public string uid = string.Empty;
    public uint money;

    public QiHooClientPayRequest()
    {
        protocol_id = 11023;
    }
    
    public QiHooClientPayRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uid);
        ba.write(money);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uid);
        ba.read(ref money);
    }
}

/// <summary>
/// Response id 111023. Its body is two strings, result then orderid.
/// </summary>
public class QiHooClientPayResponse : MsgHead
{
    public string result = string.Empty;
    public string orderid = string.Empty;

    public QiHooClientPayResponse()
    {
        protocol_id = 111023;
    }
    
    public QiHooClientPayResponse(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        ba.write(orderid);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
        ba.read(ref orderid);
    }
}

/// <summary>
/// Request id 11024, paired with QiHooPayResultResponse (111024). It has thirteen fields, and
/// amount is the only one that is not a string.
/// </summary>
public class QiHooPayResultRequest : MsgHead
{
    public string app_key = string.Empty;
    public string product_id = string.Empty;
    public uint amount;
    public string app_uid = string.Empty;
    public string app_ext1 = string.Empty;
    public string app_ext2 = string.Empty;
    public string user_id = string.Empty;
    public string order_id = string.Empty;
    public string gateway_flag = string.Empty;
    public string sign_type = string.Empty;
    public string app_order_id = string.Empty;
    public string sign_return = string.Empty;
    public string sign = string.Empty;

    public QiHooPayResultRequest()
    {
        protocol_id = 11024;
    }
    
    public QiHooPayResultRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Writes the thirteen fields in declaration order, with amount third. getData must keep this
    /// exact sequence, because a string read at the wrong position would consume the bytes meant
    /// for the following fields.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(app_key);
        ba.write(product_id);
        ba.write(amount);
        ba.write(app_uid);
        ba.write(app_ext1);
        ba.write(app_ext2);
        ba.write(user_id);
        ba.write(order_id);
        ba.write(gateway_flag);
        ba.write(sign_type);
        ba.write(app_order_id);
        ba.write(sign_return);
        ba.write(sign);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref app_key);
        ba.read(ref product_id);
        ba.read(ref amount);
        ba.read(ref app_uid);
        ba.read(ref app_ext1);
        ba.read(ref app_ext2);
        ba.read(ref user_id);
        ba.read(ref order_id);
        ba.read(ref gateway_flag);
        ba.read(ref sign_type);
        ba.read(ref app_order_id);
        ba.read(ref sign_return);
        ba.read(ref sign);
    }
}

/// <summary>
/// Response id 111024. Its body is one string, result.
/// </summary>
public class QiHooPayResultResponse : MsgHead
{
    public string result = string.Empty;

    public QiHooPayResultResponse()
    {
        protocol_id = 111024;
    }
    
    public QiHooPayResultResponse(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
    }
}

/// <summary>
/// Request id 11022, paired with QiHooUserInfoResponse (111022). Its body is one string,
/// access_token.
/// </summary>
public class QiHooUserInfoRequest : MsgHead
{
    public string access_token = string.Empty;

    public QiHooUserInfoRequest()
    {
        protocol_id = 11022;
    }
    
    public QiHooUserInfoRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(access_token);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref access_token);
    }
}

/// <summary>
/// Response id 111022. Its body is two strings, result then userinfo.
/// </summary>
public class QiHooUserInfoResponse : MsgHead
{
    public string result = string.Empty;
    public string userinfo = string.Empty;

    public QiHooUserInfoResponse()
    {
        protocol_id = 111022;
    }
    
    public QiHooUserInfoResponse(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(result);
        ba.write(userinfo);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref result);
        ba.read(ref userinfo);
    }
}

/// <summary>
/// Request id 10330, paired with Query3rdWealthRespone (110330). Its body is one uint, uin.
/// </summary>
public class Query3rdWealthRequest : MsgHead
{
    public uint uin;

    public Query3rdWealthRequest()
    {
        protocol_id = 10330;
    }
    
    public Query3rdWealthRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110330. It has three long fields followed by an int result, so each long goes
/// through the long overload of write and read.
/// </summary>
public class Query3rdWealthRespone : MsgHead
{
    public long coin;
    public long ticket;
    public long money;
    public int result;

    public Query3rdWealthRespone()
    {
        protocol_id = 110330;
    }
    
    public Query3rdWealthRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Order is coin, ticket, money, result. result comes last, so a reader must consume all three
    /// longs before reaching it.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(coin);
        ba.write(ticket);
        ba.write(money);
        ba.write(result);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref coin);
        ba.read(ref ticket);
        ba.read(ref money);
        ba.read(ref result);
    }
}

/// <summary>
/// Request id 10367, paired with QueryDiscountGiftRespone (110367). Its body is one uint, uin.
/// </summary>
public class QueryDiscountGiftRequest : MsgHead
{
    public uint uin;

    public QueryDiscountGiftRequest()
    {
        protocol_id = 10367;
    }
    
    public QueryDiscountGiftRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response that carries a counted list of DiscountGift entries, each written as six values.
/// </summary>
public class QueryDiscountGiftRespone : MsgHead
{
    public List<DiscountGift> gift_list = new List<DiscountGift>();

    public QueryDiscountGiftRespone()
    {
        protocol_id = 110367;
    }
    
    public QueryDiscountGiftRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// Each entry is written as recharge_id, price, num, reward, addreward, pos. A list of two
    /// gifts yields the count 2 followed by twelve values.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        uint gift_list_count = (uint)gift_list.Count;
        ba.write(gift_list_count);
        foreach (DiscountGift item in gift_list){
            ba.write(item.recharge_id);
            ba.write(item.price);
            ba.write(item.num);
            ba.write(item.reward);
            ba.write(item.addreward);
            ba.write(item.pos);
        }
        packTail(ba);
    }

    /// <summary>
    /// Reads the count, then for each gift reads the six fields in packData's order into a fresh
    /// DiscountGift and appends it to gift_list.
    /// </summary>
    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        uint gift_list_count = 0;
        ba.read(ref gift_list_count);
        for (uint i = 0; i < gift_list_count; i++)
        {
            DiscountGift item = new DiscountGift();
            ba.read(ref item.recharge_id);
            ba.read(ref item.price);
            ba.read(ref item.num);
            ba.read(ref item.reward);
            ba.read(ref item.addreward);
            ba.read(ref item.pos);
            gift_list.Add(item);
        }
    }
}

/// <summary>
/// Request id 10085, paired with QueryEventTaskInfoRespone (110085). Its body is one uint, uin.
/// </summary>
public class QueryEventTaskInfoRequest : MsgHead
{
    public uint uin;

    public QueryEventTaskInfoRequest()
    {
        protocol_id = 10085;
    }
    
    public QueryEventTaskInfoRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Response id 110085. Its body is a single uin, the same layout as its request.
/// </summary>
public class QueryEventTaskInfoRespone : MsgHead
{
    public uint uin;

    public QueryEventTaskInfoRespone()
    {
        protocol_id = 110085;
    }
    
    public QueryEventTaskInfoRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
    }
}

/// <summary>
/// Request id 10371, paired with QueryItemDescRespone (110371). Its body is uin then itemTypeId,
/// both uints.
/// </summary>
public class QueryItemDescRequest : MsgHead
{
    public uint uin;
    public uint itemTypeId;

    public QueryItemDescRequest()
    {
        protocol_id = 10371;
    }
    
    public QueryItemDescRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        ba.write(itemTypeId);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
        ba.read(ref itemTypeId);
    }
}

/// <summary>
/// Response id 110371. Order is itemTypeId, desciption, reverse1, reverse2, so uint and string
/// fields alternate on the wire.
/// </summary>
public class QueryItemDescRespone : MsgHead
{
    public uint itemTypeId;
    public string desciption = string.Empty;
    public uint reverse1;
    public string reverse2 = string.Empty;

    public QueryItemDescRespone()
    {
        protocol_id = 110371;
    }
    
    public QueryItemDescRespone(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    /// <summary>
    /// The alternating types mean any reordering changes which overload reads which bytes, so
    /// packData and getData must change together.
    /// </summary>
    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(itemTypeId);
        ba.write(desciption);
        ba.write(reverse1);
        ba.write(reverse2);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref itemTypeId);
        ba.read(ref desciption);
        ba.read(ref reverse1);
        ba.read(ref reverse2);
    }
}

/// <summary>
/// Request id 10372. Its body is uin and itemTypeId, byte for byte the same layout as
/// QueryItemDescRequest, so protocol_id is the only thing that tells the two messages apart.
/// </summary>
public class QueryItemInfoRequest : MsgHead
{
    public uint uin;
    public uint itemTypeId;

    public QueryItemInfoRequest()
    {
        protocol_id = 10372;
    }
    
    public QueryItemInfoRequest(byte[] buf)
    {
        ByteArray ba = new ByteArray(buf, 0);
        getData(ba);
    }

    public override void packData(ByteArray ba)
    {
        packHeader(ba);
        ba.write(uin);
        ba.write(itemTypeId);
        packTail(ba);
    }

    public override void getData(ByteArray ba)
    {
        this.getHeader(ba);
        ba.read(ref uin);
        ba.read(ref itemTypeId);
    }
}
}
