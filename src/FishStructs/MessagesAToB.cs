/*
 * Defines message types that derive from MsgHead, each with one fixed payload layout and a numeric
 * protocol_id. The parameterless constructor sets only protocol_id, for a message that is about to
 * be packed. The byte[] constructor wraps the buffer in a ByteArray at offset 0 and passes it to
 * getData, which fills the fields. packData writes the header, then the payload fields in a fixed
 * order, then the tail; getData reads the header and the same fields in the same order, so the two
 * methods must always be edited together. Every request type here has a reply type whose
 * protocol_id is exactly 100000 larger, as with 10061 and 110061.
 */
using System.Collections.Generic;

namespace FishStructs
{
    //存取银行金币
    public class AccessBankCoinRequest : MsgHead
    {
        /// <summary>
        /// Payload after the header is uin, coin_num, flag, passwd, in that order. Nothing here
        /// checks the amount or interprets flag, so zero or any other value goes onto the wire
        /// unchanged.
        /// </summary>
        public uint uin;		        //uin
        public uint coin_num;
        public uint flag;
        /// <summary>
        /// Starts as string.Empty instead of null, so a request built with the default constructor
        /// still has a string for packData to write when no password is assigned.
        /// </summary>
        public string passwd = string.Empty;
        /// <summary>
        /// Every payload field keeps its default, 0 or string.Empty, until the caller assigns it,
        /// and packData sends those defaults as they are.
        /// </summary>
        public AccessBankCoinRequest()
        {
            protocol_id = 10061;
        }
        /// <summary>
        /// getData reads the header first, so buf must start at the header, not at the payload.
        /// This constructor does not assign protocol_id itself.
        /// </summary>
        public AccessBankCoinRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        /// <summary>
        /// The three stages must stay in this order: header, payload fields, tail. Adding, removing
        /// or reordering a write here without the same change in getData shifts every later field
        /// for the reader.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(coin_num);
            ba.write(flag);
            ba.write(passwd);
            packTail(ba);
        }

        /// <summary>
        /// Mirrors packData by reading the header, then each field by ref in the same order. It
        /// stops after passwd and reads nothing that matches packTail.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // The read and write overloads are chosen by each field's declared type, uint here.
            // Changing a field's type therefore changes the overload used on both sides, and with
            // it what the reader consumes.
            ba.read(ref uin);			//uin
            ba.read(ref coin_num);
            ba.read(ref flag);
            ba.read(ref passwd);
        }
    }
    //存取银行金币回复
    public class AccessBankCoinRespone : MsgHead
    {
        /// <summary>
        /// Reply to AccessBankCoinRequest, matched by protocol_id 110061 = 10061 + 100000. Its
        /// payload is uin, coin, bank_coin, three uint fields and no string.
        /// </summary>
        public uint uin;		        //uin
        public uint coin;
        public uint bank_coin;
        public AccessBankCoinRespone()
        {
            // The +100000 offset from the request id is the only link between the pair. Changing
            // one id without the other breaks that pairing.
            protocol_id = 110061;
        }
        public AccessBankCoinRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(coin);
            ba.write(bank_coin);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref coin);
            ba.read(ref bank_coin);
        }
    }

    //3.11 读取账号信息
    public class AccountRespone : MsgHead
    {
        /// <summary>
        /// No request type here uses protocol 10011; this reply stands alone. Its payload is uin,
        /// type, number, all uint, so number cannot carry a negative change by itself.
        /// </summary>
        public uint uin;		        //uin
        public uint type;				//变化类型
        public uint number;				//变化数量
        public AccountRespone()
        {
            protocol_id = 110011;
        }
        public AccountRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(type);				//变化类型
            ba.write(number);			//变化数量
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref type);			//变化类型
            ba.read(ref number);		//变化数量
        }
    }

    //3.21 查询银行账户金额
    public class AccountALMSInfoRequest : MsgHead
    {
        /// <summary>
        /// The only payload field is uin, so packData writes exactly one value between the header
        /// and the tail.
        /// </summary>
        public uint uin;		        //uin
        public AccountALMSInfoRequest()
        {
            protocol_id = 10041;
        }
        public AccountALMSInfoRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
        }
    }
    //3.22 年终银行账户信息回复
    public class AccountALMSInfoRespone : MsgHead
    {
        /// <summary>
        /// Payload is alms then money, with no uin. The layout is byte-for-byte the same as
        /// AccountALMSRespone, so only protocol_id, 110041 versus 110042, tells the two apart.
        /// </summary>
        public uint alms;				//银行金额
        public uint money;              //玩家累积领取银行账户累积数量
        public AccountALMSInfoRespone()
        {
            protocol_id = 110041;
        }
        public AccountALMSInfoRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(alms);				//银行金额
            ba.write(money);            //玩家累积领取银行账户累积数量
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref alms);			//银行金额
            ba.read(ref money);         //玩家累积领取银行账户累积数量
        }
    }

    //3.23 领取银行累积账户
    public class AccountALMSRequest : MsgHead
    {
        /// <summary>
        /// Same single-uin layout as AccountALMSInfoRequest. Only protocol_id, 10042 versus 10041,
        /// differs, so a receiver must dispatch on the id, not on the payload.
        /// </summary>
        public uint uin;		        //uin
        public AccountALMSRequest()
        {
            protocol_id = 10042;
        }
        public AccountALMSRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
        }
    }
    //3.24 领取银行银行账户信息回复
    public class AccountALMSRespone : MsgHead
    {
        /// <summary>
        /// Reply to protocol 10042 with the same alms and money layout as AccountALMSInfoRespone.
        /// Both fields are unsigned.
        /// </summary>
        public uint alms;				//银行金额
        public uint money;              //玩家累积领取银行账户累积数量
        public AccountALMSRespone()
        {
            protocol_id = 110042;
        }
        public AccountALMSRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(alms);				//银行金额
            ba.write(money);            //玩家累积领取银行账户累积数量
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref alms);			//银行金额
            ba.read(ref money);         //玩家累积领取银行账户累积数量
        }
    }

    //3.31 取回集合
    public class ActivityListRequest : MsgHead
    {
        /// <summary>
        /// Single-uin request. Its reply, ActivityListRespone, is the first type here whose payload
        /// is a variable-length list.
        /// </summary>
        public uint uin;		        //uin
        public ActivityListRequest()
        {
            protocol_id = 10365;
        }
        public ActivityListRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
        }
    }
    //3.32 取回集合回复
    public class ActivityListRespone : MsgHead
    {
        /// <summary>
        /// The initializer gives an empty list, so packData on a fresh object writes a count of 0
        /// and no entries. getData appends to this same list.
        /// </summary>
        public List<ActivityList> acti_list = new List<ActivityList>();
        public ActivityListRespone()
        {
            protocol_id = 110365;
        }
        public ActivityListRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The count goes first, as a uint, so the reader knows how many four-field entries
            // follow. With 3 entries the payload is 3, then type, type_id, title, priority,
            // repeated three times.
            uint len = (uint)acti_list.Count;
            ba.write(len);
            // Each entry's fields are written in the order getData reads them. A new ActivityList
            // field needs a write here and a read in getData at the same position.
            for (int i = 0; i < len; ++i)
            {
                ba.write(acti_list[i].type);
                ba.write(acti_list[i].type_id);
                ba.write(acti_list[i].title);
                ba.write(acti_list[i].priority);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint len = 0;
            // This count alone decides how many entries are parsed. Entries are appended to
            // acti_list, which is not cleared first, so calling getData twice on one object holds
            // both sets of entries.
            ba.read(ref len);
            // i is int and len is uint, so C# widens both to long for the comparison, and the loop
            // works for any uint count.
            for (int i = 0; i < len; ++i)
            {
                // A fresh node per entry starts all four fields at their defaults before the reads
                // fill them.
                ActivityList struct_node = new ActivityList();
                ba.read(ref struct_node.type);
                ba.read(ref struct_node.type_id);
                ba.read(ref struct_node.title);
                ba.read(ref struct_node.priority);
                acti_list.Add(struct_node);
            }
        }
    }

    //3.41 好友请求
    public class AddFriendRequest : MsgHead
    {
        /// <summary>
        /// All four fields are sent whatever f_type holds. For actions that need no friend, f_uin
        /// and f_name still go out with their defaults of 0 and string.Empty.
        /// </summary>
        public uint uin;		        //uin
        /// <summary>
        /// f_type is declared int while uin and f_uin are uint, so its write and read use the int
        /// overload. Both sides must keep that type.
        /// </summary>
        public int f_type;		        //消息号码: 1请求好友邀请；2同意好友邀请；3拒绝好友邀请；4请求列表；5赠送能量；6删除好友
        public uint f_uin;		        //好友id
        public string f_name = string.Empty;		//好友名称
        public AddFriendRequest()
        {
            protocol_id = 10052;
        }
        public AddFriendRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(f_type);		        //消息号码: 1请求好友邀请；2同意好友邀请；3拒绝好友邀请；4请求列表；5赠送能量；6删除好友
            ba.write(f_uin);		        //好友id
            ba.write(f_name);		//好友名称
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref f_type);			//消息号码: 1请求好友邀请；2同意好友邀请；3拒绝好友邀请；4请求列表；5赠送能量；6删除好友
            ba.read(ref f_uin);			//好友id
            ba.read(ref f_name);		//好友名称
        }
    }
    //3.42 好友请求回复
    public class AddFriendRespone : MsgHead
    {
        /// <summary>
        /// Reply with a count, then five fields per friend. Like the other list replies, getData
        /// appends to the existing list.
        /// </summary>
        public List<FriendInfo> friend_list=new List<FriendInfo>();		        //好友列表
        public AddFriendRespone()
        {
            protocol_id = 110052;
        }
        public AddFriendRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The count as a uint precedes the entries; an empty friend_list packs just 0.
            uint len = (uint)friend_list.Count;
            ba.write(len);
            // Per-friend order is f_type, f_uin, f_name, today_gift, f_icon. getData reads them
            // back in this same order.
            for (int i = 0; i < len; ++i)
            {
                ba.write(friend_list[i].f_type);
                ba.write(friend_list[i].f_uin);
                ba.write(friend_list[i].f_name);
                ba.write(friend_list[i].today_gift);
                ba.write(friend_list[i].f_icon);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint len = 0;
            // The count read here sets how many FriendInfo entries are built and appended to
            // friend_list.
            ba.read(ref len);
            for (int i = 0; i < len; ++i)
            {
                FriendInfo struct_node = new FriendInfo();
                ba.read(ref struct_node.f_type);
                ba.read(ref struct_node.f_uin);
                ba.read(ref struct_node.f_name);
                ba.read(ref struct_node.today_gift);
                ba.read(ref struct_node.f_icon);
                friend_list.Add(struct_node);
            }
        }
    }

    //3.71 查询所用排行榜
    public class AllRankRequest : MsgHead
    {
        /// <summary>
        /// Payload is uin then room_id, both uint.
        /// </summary>
        public uint uin;		        //uin
        public uint room_id;            //房间id
        public AllRankRequest()
        {
            protocol_id = 10072;
        }
        public AllRankRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(room_id);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref room_id);
        }
    }
    //3.72 查询所用排行榜回复
    public class AllRankRespone : MsgHead
    {
        /// <summary>
        /// Ranking reply; each RankInfo entry carries five fields after a leading count.
        /// </summary>
        public List<RankInfo> rank_list=new List<RankInfo>();		    //排行榜
        public AllRankRespone()
        {
            protocol_id = 110072;
        }
        public AllRankRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // count plays the same role as len in the other list messages. With an empty rank_list
            // only 0 is written, and getData adds nothing.
            uint count = (uint)rank_list.Count;
            ba.write(count);
            for (int i = 0; i < count; ++i)
            {
                // Entry order is uin, rank, nick, score, begin_time. This differs from NewRankInfo
                // in ArenaRankRespone, where nick comes before score and rank comes last.
                ba.write(rank_list[i].uin);		//排行榜
                ba.write(rank_list[i].rank);
                ba.write(rank_list[i].nick);
                ba.write(rank_list[i].score);
                ba.write(rank_list[i].begin_time);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint count=0;
            // Entries are appended without clearing rank_list first. The count read here decides
            // how many five-field groups are read.
            ba.read(ref count);
            for (int i = 0; i < count; ++i)
            {
                RankInfo temp_info = new RankInfo();
                ba.read(ref temp_info.uin);
                ba.read(ref temp_info.rank);
                ba.read(ref temp_info.nick);
                ba.read(ref temp_info.score);
                ba.read(ref temp_info.begin_time);
                rank_list.Add(temp_info);
            }
        }
    }

    //10.48 请求安智半支付
    public class AnzhiOrderRequest : MsgHead
    {
        /// <summary>
        /// Five fields: uin, amount, channel, deviceid, source. amount is a whole uint in the unit
        /// its comment names, so 600 stands for 6.00 and fractions of that unit cannot be sent.
        /// </summary>
        public uint uin;		        //debug时实际玩家id，否则是无效值
        public uint amount;             //价格，以分为单位
        public string channel = string.Empty;		    //渠道
        /// <summary>
        /// deviceid is written exactly as assigned. Nothing here strips the trailing newline its
        /// comment mentions, so any trimming must happen before packData.
        /// </summary>
        public string deviceid = string.Empty;		    //设备标识mac的base64形式(经常会多一个\n，记得去掉)
        public uint source;		        //全局变量ISinstall(游戏是否安装过)
        public AnzhiOrderRequest()
        {
            protocol_id = 11048;
        }
        public AnzhiOrderRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //debug时实际玩家id，否则是无效值
            ba.write(amount);		        //价格，以分为单位
            ba.write(channel);		//渠道
            ba.write(deviceid);		//设备标识mac的base64形式(经常会多一个\n，记得去掉)
            ba.write(source);		        //全局变量ISinstall(游戏是否安装过)
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//debug时实际玩家id，否则是无效值
            ba.read(ref amount);			//价格，以分为单位
            ba.read(ref channel);		//渠道
            ba.read(ref deviceid);		//设备标识mac的base64形式(经常会多一个\n，记得去掉)
            ba.read(ref source);			//全局变量ISinstall(游戏是否安装过)
        }
    }
    //11.48 请求安智半支付回复
    public class AnzhiOrderRespone : MsgHead
    {
        /// <summary>
        /// result is a signed int here, while several other replies declare result as uint or
        /// string. Each type's read must match its own declaration.
        /// </summary>
        public int result;		        //成功标志
        /// <summary>
        /// orderId follows result and is the only string in this reply.
        /// </summary>
        public string orderId = string.Empty;		    //定单id
        public AnzhiOrderRespone()
        {
            protocol_id = 111048;
        }
        public AnzhiOrderRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //成功标志
            ba.write(orderId);		//定单id
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//成功标志
            ba.read(ref orderId);		//定单id
        }
    }

    //10.49 请求安智支付结果验证
    public class AnzhiResultRequest : MsgHead
    {
        /// <summary>
        /// The single string is carried verbatim in both directions; this type neither parses nor
        /// validates it.
        /// </summary>
        public string data = string.Empty;               //支付回调参数
        public AnzhiResultRequest()
        {
            protocol_id = 11049;
        }
        public AnzhiResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(data);                  //支付回调参数
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref data);               //支付回调参数
        }
    }
    //11.49 请求安智支付结果验证回复
    public class AnzhiResultRespone : MsgHead
    {
        /// <summary>
        /// Reply to protocol 11049 whose only payload is the signed result.
        /// </summary>
        public int result;		        //成功标志
        public AnzhiResultRespone()
        {
            protocol_id = 111049;
        }
        public AnzhiResultRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //成功标志
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//成功标志
        }
    }

    //11.20 Apple充值接口请求
    public class AppleClientRechargeRequest : MsgHead
    {
        /// <summary>
        /// money, a uint, comes first, then the uid and clientip strings. The blank line inside
        /// packData leaves the field order unchanged.
        /// </summary>
        public uint money;              //充值金额
        public string uid = string.Empty;			    //用户id
        public string clientip = string.Empty;   	//充值客户端公网ip
        public AppleClientRechargeRequest()
        {
            protocol_id = 11020;
        }
        public AppleClientRechargeRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(money);              //充值金额
            ba.write(uid);			    //用户id
            ba.write(clientip);   	    //充值客户端公网ip
            
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref money);          //充值金额
            ba.read(ref uid);			//用户id
            ba.read(ref clientip);   	    //充值客户端公网ip
        }
    }
    //111020 Apple充值接口回复
    public class AppleClientRechargeResponse : MsgHead
    {
        /// <summary>
        /// Has exactly the same layout as ApplePayResultResponse: uid, orderid, result, errmsg.
        /// Only protocol_id, 111020 versus 111021, separates them.
        /// </summary>
        public string uid = string.Empty;			    //用户id
        public string orderid = string.Empty;		    //sdk订单id
        /// <summary>
        /// result is unsigned. By its comment, 0 means success and any other value failure, with
        /// errmsg holding the accompanying text.
        /// </summary>
        public uint result;		        //返回结果0成功，非0失败
        public string errmsg = string.Empty;		    //错误信息
        public AppleClientRechargeResponse()
        {
            protocol_id = 111020;
        }
        public AppleClientRechargeResponse(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uid);			    //用户id
            ba.write(orderid);		    //sdk订单id
            ba.write(result);		        //返回结果0成功，非0失败
            ba.write(errmsg);		//错误信息
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uid);			//用户id
            ba.read(ref orderid);		//sdk订单id
            ba.read(ref result);			//返回结果0成功，非0失败
            ba.read(ref errmsg);		//错误信息
        }
    }

    //11.21 Apple充值结果请求
    public class ApplePayResultRequest : MsgHead
    {
        /// <summary>
        /// Three strings, uid, orderid, receipt_data, written in that order. receipt_data passes
        /// through without any encoding or check here.
        /// </summary>
        public string uid = string.Empty;			    //用户id
        public string orderid = string.Empty;		    //sdk订单id
        public string receipt_data = string.Empty;	    //Base-64 Encoded Receipt Data
        public ApplePayResultRequest()
        {
            protocol_id = 11021;
        }
        public ApplePayResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uid);			    //用户id
            ba.write(orderid);		    //sdk订单id
            ba.write(receipt_data);	    //Base-64 Encoded Receipt Data
            
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uid);			//用户id
            ba.read(ref orderid);		//sdk订单id
            ba.read(ref receipt_data);	//Base-64 Encoded Receipt Data
        }
    }
    //111021 Apple充值结果回复
    public class ApplePayResultResponse : MsgHead
    {
        /// <summary>
        /// Reply to 11021 with the same four-field layout as AppleClientRechargeResponse.
        /// </summary>
        public string uid = string.Empty;			    //用户id
        public string orderid = string.Empty;		    //sdk订单id
        public uint result;		        //返回结果0成功，非0失败
        public string errmsg = string.Empty;		    //错误信息
        public ApplePayResultResponse()
        {
            protocol_id = 111021;
        }
        public ApplePayResultResponse(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uid);			    //用户id
            ba.write(orderid);		    //sdk订单id
            ba.write(result);		        //返回结果0成功，非0失败
            ba.write(errmsg);		//错误信息
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uid);			//用户id
            ba.read(ref orderid);		//sdk订单id
            ba.read(ref result);			//返回结果0成功，非0失败
            ba.read(ref errmsg);		//错误信息
        }
    }

    //10.92 竞技场查询排行
    public class ArenaRankRequest : MsgHead
    {
        /// <summary>
        /// Payload is uin, room_id, date_flag. date_flag is a uint, and values other than the 0 and
        /// 1 in its comment are not rejected here.
        /// </summary>
        public uint uin;		        //uin
        public uint room_id;                    //房间id
        public uint date_flag;                  //时间标记 0今日，1昨日
        
        public ArenaRankRequest()
        {
            protocol_id = 10092;
        }
        public ArenaRankRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(room_id);
            ba.write(date_flag);                    //时间标记 0今日，1昨日
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref room_id);
            ba.read(ref date_flag);                 //时间标记 0今日，1昨日
        }
    }
    //111092 竞技场查询排行回复
    public class ArenaRankRespone : MsgHead
    {
        /// <summary>
        /// Layout: date_flag, reward_flag, score, rank, then a counted list of NewRankInfo entries.
        /// The fixed fields come first, so they are readable even when the list is empty.
        /// </summary>
        public uint date_flag;                  //时间标记 0今日，1昨日
        public uint reward_flag;			    //是否领取奖励 0规则中，1可领取，2已领取
        /// <summary>
        /// score is long and rank is int, so the long and int overloads handle them. Keeping these
        /// declared types the same on both sides keeps the reader aligned.
        /// </summary>
        public long score;        			    //当前分数
        public int rank;			            //排名
        public List<NewRankInfo> rank_list=new List<NewRankInfo>();		        //房间的当前昨日排行榜
        public ArenaRankRespone()
        {
            protocol_id = 110092;
        }
        public ArenaRankRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(date_flag);                    //时间标记 0今日，1昨日
            ba.write(reward_flag);			    //是否领取奖励 0规则中，1可领取，2已领取
            ba.write(score);        			    //当前分数
            ba.write(rank);			            //排名
            // The count is taken once before the loop; the uint index is cast to int for the List
            // indexer.
            uint rank_list_Count = (uint)rank_list.Count;
            ba.write(rank_list_Count);
            // Entry order is uin, nick, score, rank. ArenaRankResponeNew writes these four plus
            // vip, so its layout diverges from this one after the first entry's rank.
            for(uint i = 0;i < rank_list_Count;i++)
            {
                ba.write(rank_list[(int)i].uin);
                ba.write(rank_list[(int)i].nick);
                ba.write(rank_list[(int)i].score);
                ba.write(rank_list[(int)i].rank);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref date_flag);                 //时间标记 0今日，1昨日
            ba.read(ref reward_flag);			    //是否领取奖励 0规则中，1可领取，2已领取
            ba.read(ref score);        			    //当前分数
            ba.read(ref rank);			            //排名
            uint rank_list_Count=0;
            // The count decides how many four-field entries are read and appended to rank_list,
            // which is not cleared first.
            ba.read(ref rank_list_Count);
            for (uint i = 0; i < rank_list_Count; ++i)
            {
                NewRankInfo temp_info = new NewRankInfo();
                ba.read(ref temp_info.uin);
                ba.read(ref temp_info.nick);
                ba.read(ref temp_info.score);
                ba.read(ref temp_info.rank);
                rank_list.Add(temp_info);
            }
        }
    }

    //10.99 竞技场查询排行(新)
    public class ArenaRankRequestNew : MsgHead
    {
        /// <summary>
        /// Identical payload to ArenaRankRequest. Only protocol_id, 10099 versus 10092, differs,
        /// and by the +100000 rule it pairs with ArenaRankResponeNew.
        /// </summary>
        public uint uin;		        //uin
        public uint room_id;                    //房间id
        public uint date_flag;                  //时间标记 0今日，1昨日
        
        public ArenaRankRequestNew()
        {
            protocol_id = 10099;
        }
        public ArenaRankRequestNew(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(room_id);
            ba.write(date_flag);                    //时间标记 0今日，1昨日
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref room_id);
            ba.read(ref date_flag);                 //时间标记 0今日，1昨日
        }
    }
    //110099 竞技场查询排行回复(新)
    public class ArenaRankResponeNew : MsgHead
    {
        /// <summary>
        /// Same fixed fields as ArenaRankRespone, followed by a counted list of NewRankInfoVip
        /// entries that carry one more field each.
        /// </summary>
        public uint date_flag;                  //时间标记 0今日，1昨日
        public uint reward_flag;			    //是否领取奖励 0规则中，1可领取，2已领取
        public long score;        			    //当前分数
        public int rank;			            //排名
        public List<NewRankInfoVip> rank_list=new List<NewRankInfoVip>();		        //房间的当前昨日排行榜
        public ArenaRankResponeNew()
        {
            protocol_id = 110099;
        }
        public ArenaRankResponeNew(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(date_flag);                    //时间标记 0今日，1昨日
            ba.write(reward_flag);			    //是否领取奖励 0规则中，1可领取，2已领取
            ba.write(score);        			    //当前分数
            ba.write(rank);			            //排名
            uint rank_list_Count = (uint)rank_list.Count;
            // Count first, then five fields per entry. With 2 entries the list section is 2, then
            // uin, nick, score, rank, vip, twice.
            ba.write(rank_list_Count);
            for(uint i = 0;i < rank_list_Count;i++)
            {
                ba.write(rank_list[(int)i].uin);
                ba.write(rank_list[(int)i].nick);
                ba.write(rank_list[(int)i].score);
                ba.write(rank_list[(int)i].rank);
                // vip is the fifth and last field of each entry. getData must read it in the same
                // place, or the next entry's uin will be read from vip's bytes.
                ba.write(rank_list[(int)i].vip);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref date_flag);                 //时间标记 0今日，1昨日
            ba.read(ref reward_flag);			    //是否领取奖励 0规则中，1可领取，2已领取
            ba.read(ref score);        			    //当前分数
            ba.read(ref rank);			            //排名
            uint rank_list_Count=0;
            // Same append behaviour as the other list replies: rank_list grows by the count read
            // here.
            ba.read(ref rank_list_Count);
            for (uint i = 0; i < rank_list_Count; ++i)
            {
                NewRankInfoVip temp_info = new NewRankInfoVip();
                ba.read(ref temp_info.uin);
                ba.read(ref temp_info.nick);
                ba.read(ref temp_info.score);
                ba.read(ref temp_info.rank);
                ba.read(ref temp_info.vip);
                rank_list.Add(temp_info);
            }
        }
    }

    //10.93 竞技场领取奖励
    public class ArenaRewardRequest : MsgHead
    {
        /// <summary>
        /// Payload is uin then room_id, the same layout as AllRankRequest but under protocol_id
        /// 10093.
        /// </summary>
        public uint uin;		        //uin
        public uint room_id;                    //房间id
        public ArenaRewardRequest()
        {
            protocol_id = 10093;
        }
        public ArenaRewardRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //uin
            ba.write(room_id);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//uin
            ba.read(ref room_id);
        }
    }
    //110093 竞技场领取奖励回复
    public class ArenaRewardRespone : MsgHead
    {
        /// <summary>
        /// The only payload field is reward_id, an unsigned id passed through without a lookup
        /// here.
        /// </summary>
        public uint reward_id;              //奖励积木ID 配表ID,增加此字段目的是便于显示奖励
        public ArenaRewardRespone()
        {
            protocol_id = 110093;
        }
        public ArenaRewardRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(reward_id);              //奖励积木ID 配表ID,增加此字段目的是便于显示奖励
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref reward_id);          //奖励积木ID 配表ID,增加此字段目的是便于显示奖励
        }
    }

    //11.10 百度游戏登录验证请求
    public class BaiduClientLoginInRequest : MsgHead
    {
        /// <summary>
        /// Two strings, uid then user_id, with no numeric fields.
        /// </summary>
        public string uid = string.Empty;			    //用户id
        public string user_id = string.Empty;		    //sdk用户id
        public BaiduClientLoginInRequest()
        {
            protocol_id = 11010;
        }
        public BaiduClientLoginInRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uid);			    //用户id
            ba.write(user_id);		    //sdk用户id
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uid);			//用户id
            ba.read(ref user_id);		//sdk用户id
        }
    }
    //111010 百度游戏登录验证回复
    public class BaiduClientLoginInRespone : MsgHead
    {
        /// <summary>
        /// result is a uint code and data a string. data is carried as one opaque string and is not
        /// parsed here.
        /// </summary>
        public uint result;		        //返回结果0成功 1非法用户 2非法uid 3该uid无效 4该uid已失效 5接口校验签名无效   6约定的参数缺失   99未知系统异常
        public string data = string.Empty;		        //验证用户的接口所返回的json数据包
        public BaiduClientLoginInRespone()
        {
            protocol_id = 111010;
        }
        public BaiduClientLoginInRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //返回结果0成功 1非法用户 2非法uid 3该uid无效 4该uid已失效 5接口校验签名无效   6约定的参数缺失   99未知系统异常
            ba.write(data);		//验证用户的接口所返回的json数据包
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//返回结果0成功 1非法用户 2非法uid 3该uid无效 4该uid已失效 5接口校验签名无效   6约定的参数缺失   99未知系统异常
            ba.read(ref data);		    //验证用户的接口所返回的json数据包
        }
    }

    //10.46 请求百度游戏支付Baidu
    public class BaiduGameOrderRequest : MsgHead
    {
        /// <summary>
        /// Same five-field layout as AnzhiOrderRequest and BaiduTbOrderRequest: uin, amount,
        /// channel, deviceid, source. Only protocol_id, 11046 versus 11048 and 11042, differs among
        /// them.
        /// </summary>
        public uint uin;		        //debug时实际玩家id，否则是无效值
        public uint amount;             //价格，以分为单位
        public string channel = string.Empty;		    //渠道
        public string deviceid = string.Empty;		    //设备标识mac的account.txt里的deviceid(base64形式)大写
        public uint source;		        //全局变量ISinstall(游戏是否安装过)
        public BaiduGameOrderRequest()
        {
            protocol_id = 11046;
        }
        public BaiduGameOrderRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //debug时实际玩家id，否则是无效值
            ba.write(amount);		        //价格，以分为单位
            ba.write(channel);		//渠道
            ba.write(deviceid);		//设备标识mac的account.txt里的deviceid(base64形式)大写
            ba.write(source);		        //全局变量ISinstall(游戏是否安装过)
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//debug时实际玩家id，否则是无效值
            ba.read(ref amount);			//价格，以分为单位
            ba.read(ref channel);		//渠道
            ba.read(ref deviceid);		//设备标识mac的account.txt里的deviceid(base64形式)大写
            ba.read(ref source);			//全局变量ISinstall(游戏是否安装过)
        }
    }
    //111046 请求百度游戏支付回复
    public class BaiduGameOrderRespone : MsgHead
    {
        /// <summary>
        /// Same int result and orderId layout as AnzhiOrderRespone and BaiduTbOrderRespone, under
        /// protocol_id 111046.
        /// </summary>
        public int result;		        //成功标志
        public string orderId = string.Empty;		    //定单id
        public BaiduGameOrderRespone()
        {
            protocol_id = 111046;
        }
        public BaiduGameOrderRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //成功标志
            ba.write(orderId);		//定单id
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//成功标志
            ba.read(ref orderId);		//定单id
        }
    }

    //10.47 请求百度游戏支付结果验证Baidu
    public class BaiduGameResultRequest : MsgHead
    {
        /// <summary>
        /// Thirteen fields, all strings except amount, the third, which is a uint. The reader must
        /// expect the uint at that same position. BaiduMobGamePayResultRequest has this identical
        /// layout under protocol_id 11013.
        /// </summary>
        public string appid = string.Empty;             /**< appid */
        public string orderid = string.Empty;               /**< orderid */
        public uint amount;             /**< 订单金额 */
        public string unit = string.Empty;              /**< 金额单位 */
        public string jfd = string.Empty;               /**< 金额单位 */
        /// <summary>
        /// status is a string, so the success value its comment gives arrives as text and has to be
        /// compared as text.
        /// </summary>
        public string status = string.Empty;                /**< 体现nativeapp是否支付成功  1成功*/
        public string paychanne = string.Empty;             /**< 支付渠道 */
        public string phone = string.Empty;             /**< 支付人手机，支付宝支付为空 */
        public string channel = string.Empty;               /**< 下位，支付宝该项为空 */
        /// <summary>
        /// from is only a contextual keyword in C#, so it works as a field name here.
        /// </summary>
        public string from = string.Empty;              /**< 下位，支付宝该项为空 */
        public string sign = string.Empty;              /**< sign */
        public string extchannel = string.Empty;                /**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
        public string cpdefinepart = string.Empty;              /**< CP企业自定义参数区 */

        public BaiduGameResultRequest()
        {
            protocol_id = 11047;
        }
        public BaiduGameResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(appid);             /**< appid */
            ba.write(orderid);               /**< orderid */
            ba.write(amount);             /**< 订单金额 */
            ba.write(unit);              /**< 金额单位 */
            ba.write(jfd);               /**< 金额单位 */
            ba.write(status);                /**< 体现nativeapp是否支付成功  1成功*/
            ba.write(paychanne);             /**< 支付渠道 */
            ba.write(phone);             /**< 支付人手机，支付宝支付为空 */
            ba.write(channel);               /**< 下位，支付宝该项为空 */
            ba.write(from);              /**< 下位，支付宝该项为空 */
            ba.write(sign);              /**< sign */
            ba.write(extchannel);                /**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
            ba.write(cpdefinepart);              /**< CP企业自定义参数区 */
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref appid);			/**< appid */
            ba.read(ref orderid);		/**< orderid */
            ba.read(ref amount);			/**< 订单金额 */
            ba.read(ref unit);		/**< 金额单位 */
            ba.read(ref jfd);		/**< 金额单位 */
            ba.read(ref status);		/**< 体现nativeapp是否支付成功  1成功*/
            ba.read(ref paychanne);		/**< 支付渠道 */
            ba.read(ref phone);		/**< 支付人手机，支付宝支付为空 */
            ba.read(ref channel);		/**< 下位，支付宝该项为空 */
            ba.read(ref from);		/**< 下位，支付宝该项为空 */
            ba.read(ref sign);		/**< sign */
            ba.read(ref extchannel);		/**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
            ba.read(ref cpdefinepart);		/**< CP企业自定义参数区 */
        }
    }
    //111047 请求百度游戏支付结果验证回复
    public class BaiduGameResultRespone : MsgHead
    {
        /// <summary>
        /// result is a string here, not a number as in the order replies, so a success check
        /// compares text such as "0" rather than an integer.
        /// </summary>
        public string result = string.Empty;		//返回结果0成功，非0失败
        public BaiduGameResultRespone()
        {
            protocol_id = 111047;
        }
        public BaiduGameResultRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		//返回结果0成功，非0失败
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);		//返回结果0成功，非0失败
        }
    }

    //11.13 请求百度手机网游支付结果验证Baidu
    public class BaiduMobGamePayResultRequest : MsgHead
    {
        /// <summary>
        /// Field-for-field the same as BaiduGameResultRequest, with amount third and every other
        /// field a string. Only protocol_id 11013 differs.
        /// </summary>
        public string appid = string.Empty;             /**< appid */
        public string orderid = string.Empty;               /**< orderid */
        public uint amount;             /**< 订单金额 */
        public string unit = string.Empty;              /**< 金额单位 */
        public string jfd = string.Empty;               /**< 金额单位 */
        public string status = string.Empty;                /**< 体现nativeapp是否支付成功  1成功*/
        public string paychanne = string.Empty;             /**< 支付渠道 */
        public string phone = string.Empty;             /**< 支付人手机，支付宝支付为空 */
        public string channel = string.Empty;               /**< 下位，支付宝该项为空 */
        public string from = string.Empty;              /**< 下位，支付宝该项为空 */
        public string sign = string.Empty;              /**< sign */
        public string extchannel = string.Empty;                /**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
        public string cpdefinepart = string.Empty;              /**< CP企业自定义参数区 */

        public BaiduMobGamePayResultRequest()
        {
            protocol_id = 11013;
        }
        public BaiduMobGamePayResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(appid);             /**< appid */
            ba.write(orderid);               /**< orderid */
            ba.write(amount);             /**< 订单金额 */
            ba.write(unit);              /**< 金额单位 */
            ba.write(jfd);               /**< 金额单位 */
            ba.write(status);                /**< 体现nativeapp是否支付成功  1成功*/
            ba.write(paychanne);             /**< 支付渠道 */
            ba.write(phone);             /**< 支付人手机，支付宝支付为空 */
            ba.write(channel);               /**< 下位，支付宝该项为空 */
            ba.write(from);              /**< 下位，支付宝该项为空 */
            ba.write(sign);              /**< sign */
            ba.write(extchannel);                /**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
            ba.write(cpdefinepart);              /**< CP企业自定义参数区 */
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref appid);			/**< appid */
            ba.read(ref orderid);		/**< orderid */
            ba.read(ref amount);			/**< 订单金额 */
            ba.read(ref unit);		/**< 金额单位 */
            ba.read(ref jfd);		/**< 金额单位 */
            ba.read(ref status);		/**< 体现nativeapp是否支付成功  1成功*/
            ba.read(ref paychanne);		/**< 支付渠道 */
            ba.read(ref phone);		/**< 支付人手机，支付宝支付为空 */
            ba.read(ref channel);		/**< 下位，支付宝该项为空 */
            ba.read(ref from);		/**< 下位，支付宝该项为空 */
            ba.read(ref sign);		/**< sign */
            ba.read(ref extchannel);		/**< 渠道扩展，cp在客户端下订单时传入，马甲包用作占位使用 */
            ba.read(ref cpdefinepart);		/**< CP企业自定义参数区 */
        }
    }
    //111013 请求百度手机网游支付结果验证回复
    public class BaiduMobGamePayResultRespone : MsgHead
    {
        /// <summary>
        /// Reply to 11013; like BaiduGameResultRespone, its single result field is a string.
        /// </summary>
        public string result = string.Empty;		//返回结果0成功，非0失败
        public BaiduMobGamePayResultRespone()
        {
            protocol_id = 111013;
        }
        public BaiduMobGamePayResultRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		//返回结果0成功，非0失败
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);		//返回结果0成功，非0失败
        }
    }

    //10.11 请求百度支付结果验证Baidu
    public class BaiduPayResultRequest : MsgHead
    {
        /// <summary>
        /// Twelve fields, in order: api_key, user_id, server_id, timestamp, order_id, wanba_oid,
        /// amount, currency, result, back_send, return_attach, sign. amount, the seventh, is uint
        /// and result, the ninth, is int; all the others are strings, including timestamp.
        /// </summary>
        public string api_key = string.Empty;               //渠道号
        public string user_id = string.Empty;               //uid
        public string server_id = string.Empty;             //区服
        public string timestamp = string.Empty;             //时间
        public string order_id = string.Empty;              //支付 ID
        public string wanba_oid = string.Empty;             //玩吧支付 ID
        public uint amount;                     //充值金额（人民币分）
        public string currency = string.Empty;              //游戏币类型
        /// <summary>
        /// By its comment, 1 means success here, while the comment on the reply's result gives 0
        /// for success. The two fields also differ in type, int here and string there.
        /// </summary>
        public int result;                      //结果 1：成功 0：失败
        public string back_send = string.Empty;
        public string return_attach = string.Empty;         //游戏透传内容
        public string sign = string.Empty;                  //签名

        public BaiduPayResultRequest()
        {
            protocol_id = 11011;
        }
        public BaiduPayResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(api_key);               //渠道号
            ba.write(user_id);               //uid
            ba.write(server_id);             //区服
            ba.write(timestamp);             //时间
            ba.write(order_id);              //支付 ID
            ba.write(wanba_oid);             //玩吧支付 ID
            ba.write(amount);                     //充值金额（人民币分）
            ba.write(currency);              //游戏币类型
            ba.write(result);                      //结果 1：成功 0：失败
            ba.write(back_send);
            ba.write(return_attach);         //游戏透传内容
            ba.write(sign);                  //签名
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref api_key);          //渠道号
            ba.read(ref user_id);          //uid
            ba.read(ref server_id);        //区服
            ba.read(ref timestamp);        //时间
            ba.read(ref order_id);         //支付 ID
            ba.read(ref wanba_oid);        //玩吧支付 ID
            ba.read(ref amount);           //充值金额（人民币分）
            ba.read(ref currency);         //游戏币类型
            ba.read(ref result);           //结果 1：成功 0：失败
            ba.read(ref back_send);
            ba.read(ref return_attach);    //游戏透传内容
            ba.read(ref sign);             //签名
        }
    }
    //111011 请求百度支付结果验证回复
    public class BaiduPayResultRespone : MsgHead
    {
        /// <summary>
        /// Reply to 11011 with a single string result.
        /// </summary>
        public string result = string.Empty;		//返回结果0成功，非0失败
        public BaiduPayResultRespone()
        {
            protocol_id = 111011;
        }
        public BaiduPayResultRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		//返回结果0成功，非0失败
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);		//返回结果0成功，非0失败
        }
    }

    //10.42 请求百度贴吧支付
    public class BaiduTbOrderRequest : MsgHead
    {
        /// <summary>
        /// Same five-field order layout as BaiduGameOrderRequest and AnzhiOrderRequest, under
        /// protocol_id 11042.
        /// </summary>
        public uint uin;		        //debug时实际玩家id，否则是无效值
        public uint amount;             //价格，以分为单位
        public string channel = string.Empty;		    //渠道
        public string deviceid = string.Empty;		    //设备标识mac的account.txt里的deviceid(base64形式)大写
        public uint source;		        //全局变量ISinstall(游戏是否安装过)
        public BaiduTbOrderRequest()
        {
            protocol_id = 11042;
        }
        public BaiduTbOrderRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);		        //debug时实际玩家id，否则是无效值
            ba.write(amount);		        //价格，以分为单位
            ba.write(channel);		//渠道
            ba.write(deviceid);		//设备标识mac的account.txt里的deviceid(base64形式)大写
            ba.write(source);		        //全局变量ISinstall(游戏是否安装过)
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);			//debug时实际玩家id，否则是无效值
            ba.read(ref amount);			//价格，以分为单位
            ba.read(ref channel);		//渠道
            ba.read(ref deviceid);		//设备标识mac的account.txt里的deviceid(base64形式)大写
            ba.read(ref source);			//全局变量ISinstall(游戏是否安装过)
        }
    }
    //111042 请求百度贴吧支付回复
    public class BaiduTbOrderRespone : MsgHead
    {
        /// <summary>
        /// Reply to 11042 with the shared int result and orderId layout.
        /// </summary>
        public int result;		        //成功标志
        public string orderId = string.Empty;		    //定单id
        public BaiduTbOrderRespone()
        {
            protocol_id = 111042;
        }
        public BaiduTbOrderRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //成功标志
            ba.write(orderId);		//定单id
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//成功标志
            ba.read(ref orderId);		//定单id
        }
    }

    //10.43 请求百度贴吧支付结果验证Baidu
    public class BaiduTbResultRequest : MsgHead
    {
        /// <summary>
        /// Five strings: appId, SdkOrderId, orderId, content, sign. Only their order matters on the
        /// wire, not the mixed casing of the names.
        /// </summary>
        public string appId = string.Empty;              /**< 应用唯一ID */
        public string SdkOrderId = string.Empty;         /**< SDK 订单ID */
        public string orderId = string.Empty;            /**< cp订单ID */
        public string content = string.Empty;            /**< cp透传参数 */
        public string sign = string.Empty;               /**< sign */

        public BaiduTbResultRequest()
        {
            protocol_id = 11043;
        }
        public BaiduTbResultRequest(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(appId);              /**< 应用唯一ID */
            ba.write(SdkOrderId);         /**< SDK 订单ID */
            ba.write(orderId);            /**< cp订单ID */
            ba.write(content);            /**< cp透传参数 */
            ba.write(sign);               /**< sign */
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref appId);			/**< 应用唯一ID */
            ba.read(ref SdkOrderId);		/**< SDK 订单ID */
            ba.read(ref orderId);		/**< cp订单ID */
            ba.read(ref content);		/**< cp透传参数 */
            ba.read(ref sign);		/**< sign */
        }
    }
    //111043 请求百度贴吧支付结果验证回复
    public class BaiduTbResultRespone : MsgHead
    {
        /// <summary>
        /// result is an int, followed by the sign and appId strings. This is the only result reply
        /// here that also sends strings back after result.
        /// </summary>
        public int result;		        //返回结果0成功，非0失败
        public string sign = string.Empty;		        //cp返回百度参数
        public string appId = string.Empty;		        //cp返回百度参数
        public BaiduTbResultRespone()
        {
            protocol_id = 111043;
        }
        public BaiduTbResultRespone(byte[] buf)
        {
            ByteArray readBuf = new ByteArray(buf, 0);
            getData(readBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);		        //返回结果0成功，非0失败
            ba.write(sign);		//cp返回百度参数
            ba.write(appId);		//cp返回百度参数
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);			//返回结果0成功，非0失败
            ba.read(ref sign);		    //cp返回百度参数
            ba.read(ref appId);		    //cp返回百度参数
        }
    }

}
