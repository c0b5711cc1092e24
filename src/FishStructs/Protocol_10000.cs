/*
 * Defines the binary messages passed between client and server: each class derives from MsgHead
 * and holds its body as public fields. Encoding runs packHeader, then writes each field in a fixed
 * order, then runs packTail. Decoding runs getHeader and reads the same fields in that same order,
 * so a class's packData and getData must change together. Each request/response pair shown numbers
 * the response as the request plus 100000, as 10034 and 110034. Lists travel as a uint count
 * followed by each element's fields, and decoding appends to the list the instance already holds.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    // BillCompoundRequest
    public class BillCompoundRequest : MsgHead
    {
        /// <summary>
        /// The body is two uints after the header, uin first and itemid second; the receiver tells
        /// them apart only by this position.
        /// </summary>
        public uint uin;
        public uint itemid;
        public BillCompoundRequest()
        {
            // The default constructor only stamps the message number; the matching
            // BillCompoundRespone uses 110034, the same number plus 100000.
            protocol_id = 10034;
        }
        /// <summary>
        /// Decodes a received buffer starting at offset 0. Unlike the default constructor, it does
        /// not assign protocol_id itself.
        /// </summary>
        public BillCompoundRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        /// <summary>
        /// The header is written before the body and the tail after it. A field inserted here must
        /// go into getData at the same position, or every later field the receiver reads shifts.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(itemid);
            packTail(ba);
        }
        /// <summary>
        /// Reads the header, then uin and itemid in packData's order. No tail read follows the last
        /// field.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref itemid);
        }
    }
    // BillCompoundRespone
    public class BillCompoundRespone : MsgHead
    {
        /// <summary>
        /// flag and number are both uints written flag first, so swapping these two lines would
        /// still decode but would swap their meanings.
        /// </summary>
        public uint flag;
        public uint number;
        public BillCompoundRespone()
        {
            protocol_id = 110034;
        }
        /// <summary>
        /// Builds the response straight from bytes, for the side that receives it rather than the
        /// side that sends it.
        /// </summary>
        public BillCompoundRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(flag);
            ba.write(number);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref flag);
            ba.read(ref number);
        }
    }
    // BillPieceCountRequest
    public class BillPieceCountRequest : MsgHead
    {
        /// <summary>
        /// The request body is the single uin after the header.
        /// </summary>
        public uint uin;
        public BillPieceCountRequest()
        {
            protocol_id = 10035;
        }
        public BillPieceCountRequest(byte[] buf)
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
            getHeader(ba);
            ba.read(ref uin);
        }
    }
    // BillPieceCountRespone
    public class BillPieceCountRespone : MsgHead
    {
        /// <summary>
        /// The response body is a single uint; its number, 110035, pairs it with
        /// BillPieceCountRequest's 10035.
        /// </summary>
        public uint number;
        public BillPieceCountRespone()
        {
            protocol_id = 110035;
        }
        public BillPieceCountRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(number);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref number);
        }
    }
    // BuyItemRequest
    public class BuyItemRequest : MsgHead
    {
        /// <summary>
        /// The request and the response carry the same two fields, uin then item_typeid, so the
        /// response echoes back what was asked for.
        /// </summary>
        public uint uin;
        public uint item_typeid;
        public BuyItemRequest()
        {
            protocol_id = 10050;
        }
        public BuyItemRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }
    // BuyItemRespone
    public class BuyItemRespone : MsgHead
    {
        public uint uin;
        public uint item_typeid;
        public BuyItemRespone()
        {
            // The response uses the same field order as BuyItemRequest and differs from it only in
            // the protocol number.
            protocol_id = 110050;
        }
        public BuyItemRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }
    // BuyObjectItemRequest
    public class BuyObjectItemRequest : MsgHead
    {
        /// <summary>
        /// This has the same shape as BuyItemRequest, uin then item_typeid, but a separate number,
        /// 10070, so handlers can tell the two requests apart.
        /// </summary>
        public uint uin;
        public uint item_typeid;
        public BuyObjectItemRequest()
        {
            protocol_id = 10070;
        }
        public BuyObjectItemRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }
    // BuyObjectItemRespone
    public class BuyObjectItemRespone : MsgHead
    {
        public uint uin;
        public uint item_typeid;
        public BuyObjectItemRespone()
        {
            // The response mirrors BuyObjectItemRequest's two uints in the same order under
            // 110070.
            protocol_id = 110070;
        }
        public BuyObjectItemRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }
    // BuyRetDiscountGiftRequest
    public class BuyRetDiscountGiftRequest : MsgHead
    {
        /// <summary>
        /// Here the second field is recharge_id instead of an item id; both travel as uints after
        /// uin.
        /// </summary>
        public uint uin;
        public uint recharge_id;
        public BuyRetDiscountGiftRequest()
        {
            protocol_id = 10368;
        }
        public BuyRetDiscountGiftRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(recharge_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref recharge_id);
        }
    }
    // BuyRetDiscountGiftRespone
    public class BuyRetDiscountGiftRespone : MsgHead
    {
        /// <summary>
        /// The response leads with recharge_id rather than uin, then num. A reader that expects the
        /// request layout would misread recharge_id as uin.
        /// </summary>
        public uint recharge_id;
        public uint num;
        public BuyRetDiscountGiftRespone()
        {
            protocol_id = 110368;
        }
        public BuyRetDiscountGiftRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(recharge_id);
            ba.write(num);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref recharge_id);
            ba.read(ref num);
        }
    }
    // ChangeBulletRequest
    public class ChangeBulletRequest : MsgHead
    {
        public uint uin;
        /// <summary>
        /// action is a short placed between two uints. ByteArray.write/read overloads are picked by
        /// the field's static C# type, so changing this type changes how the field is encoded, and
        /// both sides must make the same change.
        /// </summary>
        public short action;
        public uint robotflag;
        public ChangeBulletRequest()
        {
            protocol_id = 10007;
        }
        public ChangeBulletRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            // The write order uin, action, robotflag must match the three reads in getData one for
            // one.
            ba.write(action);
            ba.write(robotflag);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref action);
            ba.read(ref robotflag);
        }
    }
    // ChangeGunRequest
    public class ChangeGunRequest : MsgHead
    {
        public uint uin;
        /// <summary>
        /// id is a short here and in ChangeGunRespone, so the response can return the value exactly
        /// as requested.
        /// </summary>
        public short id;
        public ChangeGunRequest()
        {
            protocol_id = 10008;
        }
        public ChangeGunRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref id);
        }
    }
    // ChangeGunRespone
    public class ChangeGunRespone : MsgHead
    {
        public short id;
        public ChangeGunRespone()
        {
            // The response body is only the short id, numbered 110008 to pair with
            // ChangeGunRequest's 10008.
            protocol_id = 110008;
        }
        public ChangeGunRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref id);
        }
    }
    // ChangeSeatRequest
    public class ChangeSeatRequest : MsgHead
    {
        public uint uin;
        public uint roomId;
        public uint tableId;
        /// <summary>
        /// seatId is a byte, the narrowest field here, and it is written last after the three uint
        /// identifiers.
        /// </summary>
        public byte seatId;
        public ChangeSeatRequest()
        {
            protocol_id = 10333;
        }
        public ChangeSeatRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(tableId);
            // Declared types decide the overload: seatId goes through the byte overload, while
            // uin, roomId and tableId go through the uint one.
            ba.write(seatId);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref tableId);
            ba.read(ref seatId);
        }
    }
    // ChangeSeatRespone
    public class ChangeSeatRespone : MsgHead
    {
        /// <summary>
        /// result is a signed int, while the ids remain unsigned. The response then repeats roomId,
        /// tableId and seatId in the request's order, so it has one leading field more than the
        /// request.
        /// </summary>
        public int result;
        public uint roomId;
        public uint tableId;
        public byte seatId;
        public ChangeSeatRespone()
        {
            protocol_id = 110333;
        }
        public ChangeSeatRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // result is written before the ids, so a receiver reads it before any of the seat
            // data.
            ba.write(result);
            ba.write(roomId);
            ba.write(tableId);
            ba.write(seatId);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref roomId);
            ba.read(ref tableId);
            ba.read(ref seatId);
        }
    }
    // ClientCloseRequest
    public class ClientCloseRequest : MsgHead
    {
        public uint uin;
        public uint reason;
        public ClientCloseRequest()
        {
            // The number 1002 sits outside the 10000-series numbering that most messages in this
            // file use.
            protocol_id = 1002;
        }
        public ClientCloseRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(reason);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref reason);
        }
    }
    // ClientControlRespone
    public class ClientControlRespone : MsgHead
    {
        /// <summary>
        /// Four single-byte fields in a fixed order; the receiver matches each value to its flag by
        /// position alone.
        /// </summary>
        public byte updateControl;
        public byte shopControl;
        public byte control1;
        public byte control2;
        public ClientControlRespone()
        {
            protocol_id = 110089;
        }
        public ClientControlRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(updateControl);
            ba.write(shopControl);
            ba.write(control1);
            ba.write(control2);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref updateControl);
            ba.read(ref shopControl);
            ba.read(ref control1);
            ba.read(ref control2);
        }
    }
    // ClientHeartbeatRequest
    public class ClientHeartbeatRequest : MsgHead
    {
        /// <summary>
        /// time is a long written first, followed by the two ints. ClientHeartbeatRespone keeps
        /// this exact field list and order.
        /// </summary>
        public long time;
        public int field1;
        public int field2;
        public ClientHeartbeatRequest()
        {
            protocol_id = 10098;
        }
        public ClientHeartbeatRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(time);
            ba.write(field1);
            ba.write(field2);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref time);
            ba.read(ref field1);
            ba.read(ref field2);
        }
    }
    // ClientHeartbeatRespone
    public class ClientHeartbeatRespone : MsgHead
    {
        public long time;
        public int field1;
        public int field2;
        public ClientHeartbeatRespone()
        {
            // The response number 110098 pairs it with ClientHeartbeatRequest's 10098; the body
            // layout is the same as the request's.
            protocol_id = 110098;
        }
        public ClientHeartbeatRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(time);
            ba.write(field1);
            ba.write(field2);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref time);
            ba.read(ref field1);
            ba.read(ref field2);
        }
    }
    // ClientIpRespone
    public class ClientIpRespone : MsgHead
    {
        /// <summary>
        /// ip is a uint here, while ClientRechargeRequest carries its ip as a string, so the two
        /// fields are encoded through different overloads and are not interchangeable.
        /// </summary>
        public uint ip;
        public ClientIpRespone()
        {
            protocol_id = 110315;
        }
        public ClientIpRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(ip);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref ip);
        }
    }
    // ClientRechargeRequest
    public class ClientRechargeRequest : MsgHead
    {
        public uint mz;
        /// <summary>
        /// The strings default to string.Empty, so a request built with the default constructor
        /// with only mz set still passes a non-null value to every string write.
        /// </summary>
        public String mob = string.Empty;
        public String uid = string.Empty;
        public String imsi = string.Empty;
        public String imei = string.Empty;
        public String ip = string.Empty;
        public ClientRechargeRequest()
        {
            protocol_id = 10200;
        }
        public ClientRechargeRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // mz leads as a uint, and the five strings follow in declaration order: mob, uid,
            // imsi, imei, ip.
            ba.write(mz);
            ba.write(mob);
            ba.write(uid);
            ba.write(imsi);
            ba.write(imei);
            ba.write(ip);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref mz);
            // The string reads fill the fields by ref in the same order packData wrote them; any
            // string added must be read at the same point.
            ba.read(ref mob);
            ba.read(ref uid);
            ba.read(ref imsi);
            ba.read(ref imei);
            ba.read(ref ip);
        }
    }
    // ClientRechargeRespone
    public class ClientRechargeRespone : MsgHead
    {
        public uint result;
        public uint type;
        public uint opcode;
        /// <summary>
        /// All four strings start as string.Empty so that packData never hands a null to ba.write
        /// for them unless a caller assigns one.
        /// </summary>
        public String data = string.Empty;
        public String editdata = string.Empty;
        public String sernumber = string.Empty;
        public String idfyflag = string.Empty;
        public ClientRechargeRespone()
        {
            protocol_id = 110200;
        }
        public ClientRechargeRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            // The wire order is not the declaration order: result, data, type, editdata,
            // sernumber, idfyflag, opcode, so uint and string fields interleave. Reordering the
            // field declarations alone has no effect on the encoding.
            packHeader(ba);
            ba.write(result);
            ba.write(data);
            ba.write(type);
            ba.write(editdata);
            ba.write(sernumber);
            ba.write(idfyflag);
            ba.write(opcode);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // These reads must follow the interleaved order used by packData; reading type
            // straight after result would consume the start of data instead.
            ba.read(ref result);
            ba.read(ref data);
            ba.read(ref type);
            ba.read(ref editdata);
            ba.read(ref sernumber);
            ba.read(ref idfyflag);
            ba.read(ref opcode);
        }
    }
    // CloseClientErrorRespone
    public class CloseClientErrorRespone : MsgHead
    {
        public int error_code;
        public CloseClientErrorRespone()
        {
            // The number 9999 stands apart from the request/response pairs; the body is one signed
            // int error_code.
            protocol_id = 9999;
        }
        public CloseClientErrorRespone(byte[] buf)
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
            getHeader(ba);
            ba.read(ref error_code);
        }
    }
    // CoinRankRequest
    public class CoinRankRequest : MsgHead
    {
        /// <summary>
        /// The request carries only uin; the rank data comes back in CoinRankRespone.
        /// </summary>
        public uint uin;
        public CoinRankRequest()
        {
            protocol_id = 10081;
        }
        public CoinRankRequest(byte[] buf)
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
            getHeader(ba);
            ba.read(ref uin);
        }
    }
    // CoinRankRespone
    public class CoinRankRespone : MsgHead
    {
        public uint rank;
        /// <summary>
        /// rank_list starts empty; getData appends to it, so decoding a second buffer into the same
        /// instance keeps the entries already there.
        /// </summary>
        public List<RankInfo> rank_list = new List<RankInfo>();
        public CoinRankRespone()
        {
            protocol_id = 110081;
        }
        public CoinRankRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The list length goes first as a uint so the reader knows how many RankInfo records
            // follow. For example, three entries encode as count 3, then three groups of uin,
            // rank, nick, score, begin_time.
            uint count = (uint)rank_list.Count;
            ba.write(count);
            foreach (RankInfo x in rank_list)
            {
                ba.write(x.uin);
                ba.write(x.rank);
                ba.write(x.nick);
                ba.write(x.score);
                ba.write(x.begin_time);
            }
            // rank is written after the list, not before it, so a reader has to consume every list
            // entry before it reaches this value.
            ba.write(rank);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // count comes from the buffer. With count 0 the loop is skipped, rank is read next,
            // and rank_list stays as it was.
            uint count = 0;
            ba.read(ref count);
            for (uint i = 0; i < count; ++i)
            {
                // A new RankInfo is made on each pass so that every list element is a separate
                // object; its fields are filled by ref in packData's five-field order.
                RankInfo x = new RankInfo();
                ba.read(ref x.uin);
                ba.read(ref x.rank);
                ba.read(ref x.nick);
                ba.read(ref x.score);
                ba.read(ref x.begin_time);
                rank_list.Add(x);
            }
            ba.read(ref rank);
        }
    }
    // CompetBroadcastRespone
    public class CompetBroadcastRespone : MsgHead
    {
        public uint roomid;
        /// <summary>
        /// data is declared after roomid, but it is written and read first; the wire order is the
        /// one in packData and getData.
        /// </summary>
        public String data = string.Empty;
        public CompetBroadcastRespone()
        {
            protocol_id = 110032;
        }
        public CompetBroadcastRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(data);
            ba.write(roomid);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref data);
            ba.read(ref roomid);
        }
    }
    // CompetRankRequest
    public class CompetRankRequest : MsgHead
    {
        /// <summary>
        /// uin then roomId; the result comes back in CompetRankRespone as a list of NewRankInfoVip
        /// entries.
        /// </summary>
        public uint uin;
        public uint roomId;
        public CompetRankRequest()
        {
            protocol_id = 10317;
        }
        public CompetRankRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
        }
    }
    // CompetRankRespone
    public class CompetRankRespone : MsgHead
    {
        public List<NewRankInfoVip> rankList = new List<NewRankInfoVip>();
        public CompetRankRespone()
        {
            protocol_id = 110317;
        }
        public CompetRankRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // Each NewRankInfoVip is written uin, nick, score, rank, vip. This differs from the
            // RankInfo order in CoinRankRespone, where rank comes second, so the two element
            // layouts cannot be swapped.
            uint count = (uint)rankList.Count;
            ba.write(count);
            foreach (NewRankInfoVip x in rankList)
            {
                ba.write(x.uin);
                ba.write(x.nick);
                ba.write(x.score);
                ba.write(x.rank);
                ba.write(x.vip);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint count = 0;
            // No scalar follows the list in this message, so after count entries the body is
            // finished.
            ba.read(ref count);
            for (uint i = 0; i < count; ++i)
            {
                NewRankInfoVip x = new NewRankInfoVip();
                ba.read(ref x.uin);
                ba.read(ref x.nick);
                ba.read(ref x.score);
                ba.read(ref x.rank);
                ba.read(ref x.vip);
                rankList.Add(x);
            }
        }
    }
    // CompetTopThreeRequest
    public class CompetTopThreeRequest : MsgHead
    {
        /// <summary>
        /// The same two fields as CompetRankRequest, told apart only by the number 10318.
        /// </summary>
        public uint uin;
        public uint roomId;
        public CompetTopThreeRequest()
        {
            protocol_id = 10318;
        }
        public CompetTopThreeRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
        }
    }
    // CompetTopThreeRespone
    public class CompetTopThreeRespone : MsgHead
    {
        /// <summary>
        /// The element layout and count prefix match CompetRankRespone's. Nothing in this code caps
        /// the list at three; the count read from the buffer decides how many entries are decoded.
        /// </summary>
        public List<NewRankInfoVip> rankList = new List<NewRankInfoVip>();
        public CompetTopThreeRespone()
        {
            protocol_id = 110318;
        }
        public CompetTopThreeRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            uint count = (uint)rankList.Count;
            ba.write(count);
            foreach (NewRankInfoVip x in rankList)
            {
                ba.write(x.uin);
                ba.write(x.nick);
                ba.write(x.score);
                ba.write(x.rank);
                ba.write(x.vip);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // The loop bound is the uint count from the buffer, so decoding runs exactly as many
            // five-field reads as the sender wrote.
            uint count = 0;
            ba.read(ref count);
            for (uint i = 0; i < count; ++i)
            {
                NewRankInfoVip x = new NewRankInfoVip();
                ba.read(ref x.uin);
                ba.read(ref x.nick);
                ba.read(ref x.score);
                ba.read(ref x.rank);
                ba.read(ref x.vip);
                rankList.Add(x);
            }
        }
    }
    // CompleteEventTaskRequest
    public class CompleteEventTaskRequest : MsgHead
    {
        /// <summary>
        /// uin then task_id; CompleteTaskRequest has the same layout under a different number.
        /// </summary>
        public uint uin;
        public uint task_id;
        public CompleteEventTaskRequest()
        {
            protocol_id = 10086;
        }
        public CompleteEventTaskRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(task_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref task_id);
        }
    }
    // CompleteEventTaskRespone
    public class CompleteEventTaskRespone : MsgHead
    {
        /// <summary>
        /// The response returns only task_id, so a receiver matches it to its request by that
        /// value.
        /// </summary>
        public uint task_id;
        public CompleteEventTaskRespone()
        {
            protocol_id = 110086;
        }
        public CompleteEventTaskRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(task_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref task_id);
        }
    }
    // CompleteTaskRequest
    public class CompleteTaskRequest : MsgHead
    {
        /// <summary>
        /// Same uin and task_id layout as CompleteEventTaskRequest, numbered 10059 instead of
        /// 10086.
        /// </summary>
        public uint uin;
        public uint task_id;
        public CompleteTaskRequest()
        {
            protocol_id = 10059;
        }
        public CompleteTaskRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(task_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref task_id);
        }
    }
    // ConnectRegisterRequest
    public class ConnectRegisterRequest : MsgHead
    {
        /// <summary>
        /// server_id is declared first but travels after program_name.
        /// </summary>
        public uint server_id;
        public String program_name = string.Empty;
        public ConnectRegisterRequest()
        {
            // The number 1012, like ClientCloseRequest's 1002, lies outside the 10000 range.
            protocol_id = 1012;
        }
        public ConnectRegisterRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The string precedes the uint, and getData reads them in that order.
            ba.write(program_name);
            ba.write(server_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref program_name);
            ba.read(ref server_id);
        }
    }
    // CreateRobotRequest
    public class CreateRobotRequest : MsgHead
    {
        /// <summary>
        /// The request body is only room_id; CreateRobotRespone answers with a single uin under
        /// 110055.
        /// </summary>
        public uint room_id;
        public CreateRobotRequest()
        {
            protocol_id = 10055;
        }
        public CreateRobotRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(room_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref room_id);
        }
    }
    // CreateRobotRespone
    public class CreateRobotRespone : MsgHead
    {
        /// <summary>
        /// The response carries a uin rather than the room_id that was sent, so a caller that needs
        /// the room has to keep it from the request.
        /// </summary>
        public uint uin;
        public CreateRobotRespone()
        {
            protocol_id = 110055;
        }
        public CreateRobotRespone(byte[] buf)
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
            getHeader(ba);
            ba.read(ref uin);
        }
    }
    // DataOperateActivityRespone
    public class DataOperateActivityRespone : MsgHead
    {
        /// <summary>
        /// Three uints in the order acti_id, data_id, status; only their position distinguishes
        /// them on the wire.
        /// </summary>
        public uint acti_id;
        public uint data_id;
        public uint status;
        public DataOperateActivityRespone()
        {
            protocol_id = 110363;
        }
        public DataOperateActivityRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(acti_id);
            ba.write(data_id);
            ba.write(status);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref acti_id);
            ba.read(ref data_id);
            ba.read(ref status);
        }
    }
    // DataReloadRequest
    public class DataReloadRequest : MsgHead
    {
        /// <summary>
        /// The body is a single string; with the default constructor it encodes an empty dictname.
        /// </summary>
        public String dictname = string.Empty;
        public DataReloadRequest()
        {
            protocol_id = 10028;
        }
        public DataReloadRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(dictname);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref dictname);
        }
    }
    // DeleteFriendRequest
    public class DeleteFriendRequest : MsgHead
    {
        /// <summary>
        /// uin identifies the sender and f_uin the friend entry, both uints, in that order.
        /// </summary>
        public uint uin;
        public uint f_uin;
        public DeleteFriendRequest()
        {
            protocol_id = 10053;
        }
        public DeleteFriendRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(f_uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref f_uin);
        }
    }
    // DeleteFriendRespone
    public class DeleteFriendRespone : MsgHead
    {
        /// <summary>
        /// The response returns a whole FriendInfo list rather than just the removed id. Each
        /// element follows a uint count and is encoded as f_type, f_uin, f_name, today_gift,
        /// f_icon.
        /// </summary>
        public List<FriendInfo> friend_list = new List<FriendInfo>();
        public DeleteFriendRespone()
        {
            protocol_id = 110053;
        }
        public DeleteFriendRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            uint count = (uint)friend_list.Count;
            ba.write(count);
            foreach (FriendInfo x in friend_list)
            {
                ba.write(x.f_type);
                ba.write(x.f_uin);
                ba.write(x.f_name);
                ba.write(x.today_gift);
                ba.write(x.f_icon);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint count = 0;
            // As in the other list messages, entries are appended to friend_list, and a count of 0
            // leaves it unchanged.
            ba.read(ref count);
            for (uint i = 0; i < count; ++i)
            {
                FriendInfo x = new FriendInfo();
                ba.read(ref x.f_type);
                ba.read(ref x.f_uin);
                ba.read(ref x.f_name);
                ba.read(ref x.today_gift);
                ba.read(ref x.f_icon);
                friend_list.Add(x);
            }
        }
    }
    // DeleteRobotRequest
    public class DeleteRobotRequest : MsgHead
    {
        /// <summary>
        /// Same single room_id body as CreateRobotRequest, told apart by the number 10056.
        /// </summary>
        public uint room_id;
        public DeleteRobotRequest()
        {
            protocol_id = 10056;
        }
        public DeleteRobotRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(room_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref room_id);
        }
    }
    // DeleteRobotRespone
    public class DeleteRobotRespone : MsgHead
    {
        /// <summary>
        /// The response carries one uint, uin, under 110056.
        /// </summary>
        public uint uin;
        public DeleteRobotRespone()
        {
            protocol_id = 110056;
        }
        public DeleteRobotRespone(byte[] buf)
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
            getHeader(ba);
            ba.read(ref uin);
        }
    }
    // Deposit3rdWealthRequest
    public class Deposit3rdWealthRequest : MsgHead
    {
        public uint uin;
        /// <summary>
        /// The amounts are 64-bit signed longs, unlike the uint uin that precedes them, and go in
        /// the order coin, ticket, money.
        /// </summary>
        public long coin;
        public long ticket;
        public long money;
        public Deposit3rdWealthRequest()
        {
            protocol_id = 10332;
        }
        public Deposit3rdWealthRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref money);
        }
    }
    // Deposit3rdWealthRespone
    public class Deposit3rdWealthRespone : MsgHead
    {
        /// <summary>
        /// Nine fields: the three amounts, then the three left balances in the same coin, ticket,
        /// money order, then result, ret_code and finally the ret_msg string.
        /// </summary>
        public long coin;
        public long ticket;
        public long money;
        public long leftCoin;
        public long leftTicket;
        public long leftMoney;
        public int result;
        public int ret_code;
        public String ret_msg = string.Empty;
        public Deposit3rdWealthRespone()
        {
            protocol_id = 110332;
        }
        public Deposit3rdWealthRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            ba.write(leftCoin);
            ba.write(leftTicket);
            ba.write(leftMoney);
            // result and ret_code are separate signed ints written back to back. Swapping them
            // would still decode but would swap their meanings.
            ba.write(result);
            ba.write(ret_code);
            // ret_msg is the only variable-length field and the last one, so all the fixed-size
            // fields come before it.
            ba.write(ret_msg);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref money);
            ba.read(ref leftCoin);
            ba.read(ref leftTicket);
            ba.read(ref leftMoney);
            ba.read(ref result);
            ba.read(ref ret_code);
            ba.read(ref ret_msg);
        }
    }
    // DepositWealthRequest
    public class DepositWealthRequest : MsgHead
    {
        public uint uin;
        /// <summary>
        /// Two-amount form of Deposit3rdWealthRequest: the same uin, coin, ticket prefix but no
        /// money field, and the number 10311 rather than 10332.
        /// </summary>
        public long coin;
        public long ticket;
        public DepositWealthRequest()
        {
            protocol_id = 10311;
        }
        public DepositWealthRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(coin);
            ba.write(ticket);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref coin);
            ba.read(ref ticket);
        }
    }
    // DepositWealthRespone
    public class DepositWealthRespone : MsgHead
    {
        /// <summary>
        /// The layout is coin, ticket, leftCoin, leftTicket, result. Unlike the three-amount
        /// response, there is no money pair and no ret_code or ret_msg.
        /// </summary>
        public long coin;
        public long ticket;
        public long leftCoin;
        public long leftTicket;
        public int result;
        public DepositWealthRespone()
        {
            protocol_id = 110311;
        }
        public DepositWealthRespone(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(coin);
            ba.write(ticket);
            ba.write(leftCoin);
            ba.write(leftTicket);
            // result is the last field here, while in Deposit3rdWealthRespone it follows all six
            // balances, so the two responses cannot share a decoder.
            ba.write(result);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref leftCoin);
            ba.read(ref leftTicket);
            ba.read(ref result);
        }
    }
    // DesignRoomInfoRequest
    public class DesignRoomInfoRequest : MsgHead
    {
        /// <summary>
        /// uin then room_id, the same shape as CompetRankRequest; only the number 10033 tells them
        /// apart.
        /// </summary>
        public uint uin;
        public uint room_id;
        public DesignRoomInfoRequest()
        {
            protocol_id = 10033;
        }
        public DesignRoomInfoRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            // room_id is the last body field, and getData reads it after uin in the same order.
            ba.write(room_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref room_id);
        }
    }
}
