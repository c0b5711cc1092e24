/*
 * Defines the binary messages for seat sync, table list and table open requests, gift-code
 * redemption, new-mail notices and user tick notices. Each class derives from MsgHead and has two
 * constructors. The parameterless one sets protocol_id for a message built locally, and the byte[]
 * one wraps the buffer at offset 0 and decodes it through getData. packData writes the header,
 * then the payload fields in declared order, then the tail. getData reads the header and the same
 * fields in the same order, and reads no tail. Lists go on the wire as a uint count followed by
 * that many elements.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

namespace FishStructs
{
    public class protoSyncSeatInfoRespone : MsgHead
    {
        public uint uin;
        public uint tableId;
        public byte seatId;
        public int result;      
        public uint coin;
    
        /// <summary>
        /// Sets only protocol_id; the caller fills the payload fields before passing the message to
        /// packData.
        /// </summary>
        public protoSyncSeatInfoRespone()
        {
            protocol_id = (uint)PROTO_CMD.TABLE_SEATINFO_RES;
        }

        /// <summary>
        /// Decodes a received buffer from its first byte. This constructor does not set protocol_id
        /// itself, so any header values come from getHeader.
        /// </summary>
        public protoSyncSeatInfoRespone(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        /// <summary>
        /// The write order (uin, tableId, seatId, result, coin) is the wire layout. getData must
        /// read in exactly this order, because swapping two fields on either side misreads every
        /// field after them.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(tableId);
            ba.write(seatId);
            ba.write(result);
            ba.write(coin);
            packTail(ba);

        }

        /// <summary>
        /// Mirrors packData field for field. No tail is read, so trailing bytes after coin are
        /// ignored here.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref tableId);
            ba.read(ref seatId);
            ba.read(ref result);
            ba.read(ref coin);
        }
    };
    


    public class protoTableListRequest : MsgHead
    {
        public uint uin;    //用户id
        
        public protoTableListRequest()
        {
            protocol_id = (uint)PROTO_CMD.TABLE_LIST_REQ;
        }

        public protoTableListRequest(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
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
    };
    


    public class protoTableOpenRequest : MsgHead
    {
        /// <summary>
        /// Filled by the caller before sending, or appended to by getData when decoding.
        /// </summary>
        public List<uint> vecTableId = new List<uint>();     //请求的桌子列表

        public protoTableOpenRequest()
        {
            protocol_id = (uint)PROTO_CMD.TABLE_OPEN_REQ;
        }

        public protoTableOpenRequest(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        /// <summary>
        /// The list is prefixed by its element count. For example, {7, 9} is written as count 2,
        /// then 7, then 9.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                uint len = (uint)vecTableId.Count;
                ba.write(len);
            }
            foreach (uint ele in vecTableId)
            {
                ba.write(ele);
            }
            packTail(ba);

        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            {
                // The count comes first and bounds the loop, so a count of 0 leaves the list
                // empty. Items are appended to the list, which the field initializer creates empty
                // before the buffer constructor runs.
                uint vecTableIdLen = 0;	// proto变量长度
                ba.read(ref vecTableIdLen);
                for (uint i = 0; i < vecTableIdLen; ++i)
                {
                    uint vecTableId_item = 0;
                    ba.read(ref vecTableId_item);
                    vecTableId.Add(vecTableId_item);

                }
            }
        }
    };
    


    public class protoUseGiftRequest : MsgHead
    {
        public uint uin;    //玩家uin
        /// <summary>
        /// Defaults to an empty string rather than null, so a request packed without setting key
        /// still passes a string to write.
        /// </summary>
        public string key = string.Empty;   //cd-key

        public protoUseGiftRequest()
        {
            protocol_id = (uint)PROTO_CMD.USE_GIFT_REQ;
        }

        public protoUseGiftRequest(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(key);
            packTail(ba);

        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref key);
        }
    };
    


    public class protoUseGiftRespone : MsgHead
    {
        public uint result;         //结果
        public List<RewardInfo> rewardList = new List<RewardInfo>();      //用户奖励信息

        public protoUseGiftRespone()
        {
            protocol_id = (uint)PROTO_CMD.USE_GIFT_RES;
        }

        public protoUseGiftRespone(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        /// <summary>
        /// After the uint result and the reward count, each RewardInfo is written as four fields:
        /// itemType, itemId, quantity and extra.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            {
                uint len = (uint)rewardList.Count;
                ba.write(len);
            }
            foreach (RewardInfo ele in rewardList)
            {
                ba.write(ele.itemType);
                ba.write(ele.itemId);
                ba.write(ele.quantity);
                ba.write(ele.extra);
            }
            packTail(ba);

        }

        /// <summary>
        /// Reads result, then the count, then for each entry the same four RewardInfo fields in the
        /// order packData writes them.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            {
                uint rewardListLen = 0;	// proto变量长度
                ba.read(ref rewardListLen);
                for (uint i = 0; i < rewardListLen; ++i)
                {
                    // Each entry is read into its own RewardInfo before it is added to rewardList.
                    RewardInfo rewardList_item = new RewardInfo();
                    ba.read(ref rewardList_item.itemType);
                    ba.read(ref rewardList_item.itemId);
                    ba.read(ref rewardList_item.quantity);
                    ba.read(ref rewardList_item.extra);
                    rewardList.Add(rewardList_item);

                }
            }
        }
    };
    


    public class protoUserNewMailNotify : MsgHead
    {
        public List<uint> vecUin = new List<uint>();      //要接收通知的玩家 如果为空 表示所有玩家都会收到此通知

        public protoUserNewMailNotify()
        {
            protocol_id = (uint)PROTO_CMD.USER_NEWMAIL_NOTIFY;
        }

        public protoUserNewMailNotify(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        /// <summary>
        /// Same count-then-elements layout as the table list. An empty vecUin is sent as a bare
        /// count of 0.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                uint len = (uint)vecUin.Count;
                ba.write(len);
            }
            foreach (uint ele in vecUin)
            {
                ba.write(ele);
            }
            packTail(ba);

        }

        /// <summary>
        /// Appends each uin to vecUin, so a count of 0 decodes to the empty list described on the
        /// field.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            {
                uint vecUinLen = 0;	// proto变量长度
                ba.read(ref vecUinLen);
                for (uint i = 0; i < vecUinLen; ++i)
                {
                    uint vecUin_item = 0;
                    ba.read(ref vecUin_item);
                    vecUin.Add(vecUin_item);

                }
            }
        }
    };
    


    public class protoUserTickNotify : MsgHead
    {
        public uint gamesvrId;     //游戏服id
        public uint uin;        //玩家id
        public int tickType;    //tick类型 TICK_GROUP_GIFT=1 玩家礼金数量有变化 需要从lobby获取最新数据

        public protoUserTickNotify()
        {
            protocol_id = (uint)PROTO_CMD.USER_TICK_NOTIFY;
        }

        public protoUserTickNotify(byte[] buf)
        {
            ByteArray IOBuf = new ByteArray(buf, 0);
            getData(IOBuf);
        }

        /// <summary>
        /// Wire order is gamesvrId, uin, tickType, and getData reads them back in that order.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(gamesvrId);
            ba.write(uin);
            ba.write(tickType);
            packTail(ba);

        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref gamesvrId);
            ba.read(ref uin);
            ba.read(ref tickType);
        }
    };
    
}//namespace
