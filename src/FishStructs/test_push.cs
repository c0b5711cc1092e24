/*
 * Defines request and response messages for a network protocol, each a MsgHead subclass that
 * copies its public fields to and from a ByteArray. The parameterless constructor only stamps
 * protocol_id, so a sender fills the fields and then calls packData, which writes the header, the
 * fields in a fixed order, and then the tail. The byte[] constructor wraps the buffer at offset 0
 * and runs getData, which reads the header and the same fields in the same order but reads no
 * tail. Lists go on the wire as a uint count followed by each element's fields in turn. In every
 * request/response pair shown, the response id is the request id plus 100000, for example 10310
 * and 110310.
 */
namespace FishStructs {
    /// <summary>
    /// Carries a room's settings, its opening schedule and the player's current stake, score and
    /// ranking.
    /// </summary>
    public class DesignRoomInfoRespone : MsgHead {
        public DesignRoomInfoRespone() {
            // Setting the id is the constructor's only work. Every numeric field starts at zero
            // and every string at string.Empty, so packing a fresh instance writes empty strings,
            // not nulls.
            protocol_id = 110033;
        }

        /// <summary>
        /// Decodes at once. The buffer must hold a whole message starting at index 0, header
        /// included, because getData begins with getHeader.
        /// </summary>
        public DesignRoomInfoRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 房间ID
        public uint room_id;
        // 房间名称
        public string room_name = string.Empty;
        // 房间标示（与gm.room表中的room_flag对应）bit0-新手场标志，bit1-roll卡标志，bit2–核弹标志，bit3渔贝兑换标记，bit4捕鱼红包场，bit5奖池场bit6，bit6倍率场，bit7趣味场
        public byte room_flag;
        // 在线人数，不含机器人（类型增加到4字节）
        public uint online_numbers;
        // 带入限制
        public uint mincoin;
        // 装载枪炮列表
        public string gunlist = string.Empty;
        // 换炮最小倍数限制
        public uint chage_count;
        //换炮最大倍数限制
        public uint maxchage_count;
        //开业状态  0:关 1:开 2:定时模式;
        public uint openflag;
        //当前状态剩余时间( 单位:秒 )
        public uint lefttime;
        //下次开业时间(30秒后，下一次开业开始时间)
        public string endtime = string.Empty;
        //下次开业时间
        public string nexttime = string.Empty;
        //休息时长
        public uint staytime;
        //当前炮倍
        public uint cur_cost;
        //当前鱼币
        public uint cur_score;
        //已赚鱼币
        public uint user_score;
        //获奖排名
        public uint user_ranking;
        //=======end1.4.0
        public override void packData(ByteArray ba) {
            // The write order here is the wire layout, and getData must read in exactly the same
            // order. A field added to only one of the two methods shifts every later value the
            // receiver reads.
            packHeader(ba);
            ba.write(room_id);
            ba.write(room_name);
            // room_flag is a byte, so the byte overload of write is chosen. Its bits combine, so a
            // value of 6 means bit 1 and bit 2 are both set.
            ba.write(room_flag);
            // online_numbers is a uint, so it uses the same write overload as the other counters
            // around it.
            ba.write(online_numbers);
            ba.write(mincoin);
            ba.write(gunlist);
            ba.write(chage_count);
            ba.write(maxchage_count);
            ba.write(openflag);
            ba.write(lefttime);
            // endtime and nexttime travel as text, not as numbers, so the receiver gets whatever
            // string format the sender put in them.
            ba.write(endtime);
            ba.write(nexttime);
            ba.write(staytime);
            ba.write(cur_cost);
            ba.write(cur_score);
            ba.write(user_score);
            ba.write(user_ranking);
            // The tail goes after the last field, so any new field must be written before this
            // call.
            packTail(ba);
        }
        /// <summary>
        /// Reads the fields back in packData's order and overwrites the values the instance held.
        /// Unlike packData, it does not read a tail.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            // Each read passes the field by ref, so the decoded value lands directly in the field
            // and no temporary is needed.
            ba.read(ref room_id);
            ba.read(ref room_name);
            // This must stay a byte read to match the byte write in packData; a wider read would
            // consume bytes that belong to online_numbers.
            ba.read(ref room_flag);
            ba.read(ref online_numbers);
            ba.read(ref mincoin);
            ba.read(ref gunlist);
            ba.read(ref chage_count);
            ba.read(ref maxchage_count);
            ba.read(ref openflag);
            ba.read(ref lefttime);
            ba.read(ref endtime);
            ba.read(ref nexttime);
            ba.read(ref staytime);
            ba.read(ref cur_cost);
            ba.read(ref cur_score);
            ba.read(ref user_score);
            ba.read(ref user_ranking);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Asks to withdraw three separate amounts for the player identified by uin.
    /// </summary>
    public class Draw3rdWealthRequest : MsgHead {
        public Draw3rdWealthRequest() {
            // The paired response, Draw3rdWealthRespone, uses id 110331, which is this id plus
            // 100000.
            protocol_id = 10331;
        }

        public Draw3rdWealthRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM号
        public uint uin;
        // 请求提取金币
        public long coin;
        // 请求提取点券
        public long ticket;
        // 请求提取米粒
        public long money;
        //=====end1.4.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            // uin is written before the amounts, so the receiver reads the player id first and
            // then the three long values in the order coin, ticket, money.
            ba.write(uin);
            // The amounts are long rather than uint, so the long overload of write is chosen and
            // their wire width differs from that of uin.
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref money);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Replies to Draw3rdWealthRequest with the amounts actually recorded, the balances left
    /// afterwards, and an outcome.
    /// </summary>
    public class Draw3rdWealthRespone : MsgHead {
        public Draw3rdWealthRespone() {
            protocol_id = 110331;
        }

        public Draw3rdWealthRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 服务器操作记录金币
        public long coin;
        // 服务器操作记录点券
        public long ticket;
        // 服务器操作记录米粒
        public long money;
        // 提取完后剩余金币
        public long leftCoin;
        // 提取完后剩余点券
        public long leftTicket;
        // 提取完后剩余米粒
        public long leftMoney;
        // 操作结果
        public int result;
        // 教务发过来的错误码
        public int ret_code;
        // 教务发过来的具体提示
        public string ret_msg = string.Empty;
        //====end1.4.0
        public override void packData(ByteArray ba) {
            // The three recorded amounts come first, then the three remaining balances in the same
            // coin, ticket, money order, then result, ret_code and finally the message string.
            packHeader(ba);
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            ba.write(leftCoin);
            ba.write(leftTicket);
            ba.write(leftMoney);
            // result, ret_code and ret_msg together describe the outcome: result and ret_code are
            // ints and ret_msg is free text.
            ba.write(result);
            ba.write(ret_code);
            ba.write(ret_msg);
            packTail(ba);
        }
        /// <summary>
        /// The order must match packData: six longs, two ints, one string. Reading ret_msg earlier
        /// would misread every later value.
        /// </summary>
        public override void getData(ByteArray ba) {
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
}
namespace FishStructs {
    /// <summary>
    /// Withdraws coin and ticket only. It has no money field, so its layout is shorter than
    /// Draw3rdWealthRequest and the two cannot be read as each other.
    /// </summary>
    public class DrawWealthRequest : MsgHead {
        public DrawWealthRequest() {
            protocol_id = 10310;
        }

        public DrawWealthRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM号
        public uint uin;
        // 请求提取金币
        public long coin;
        // 请求提取点券
        public long ticket;
        //=====end1.4.0
        public override void packData(ByteArray ba) {
            // Layout is uin followed by two longs. With coin 500 and ticket 0, both amounts are
            // still written, because zero values are not skipped.
            packHeader(ba);
            ba.write(uin);
            ba.write(coin);
            ba.write(ticket);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref coin);
            ba.read(ref ticket);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Replies to DrawWealthRequest. It is the same as Draw3rdWealthRespone minus the money fields
    /// and the ret_code and ret_msg fields.
    /// </summary>
    public class DrawWealthRespone : MsgHead {
        public DrawWealthRespone() {
            protocol_id = 110310;
        }

        public DrawWealthRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 服务器操作记录金币
        public long coin;
        // 服务器操作记录点券
        public long ticket;
        // 提取完后剩余金币
        public long leftCoin;
        // 提取完后剩余点券
        public long leftTicket;
        // 操作结果
        public int result;
        //=====end1.4.0
        public override void packData(ByteArray ba) {
            // Writes the recorded amounts, then the remaining balances, then result. The int
            // result comes last, so a reader stops after it.
            packHeader(ba);
            ba.write(coin);
            ba.write(ticket);
            ba.write(leftCoin);
            ba.write(leftTicket);
            ba.write(result);
            packTail(ba);
        }
        /// <summary>
        /// Reads four longs and then the int in packData's order; any other order would pair the
        /// balances with the wrong fields.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref leftCoin);
            ba.read(ref leftTicket);
            ba.read(ref result);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Carries a single test string in both directions under protocol id 1.
    /// </summary>
    public class Echo : MsgHead {
        public Echo() {
            protocol_id = 1;
        }

        public Echo(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 用于回应的测试字符串
        public string test = string.Empty;
        /// <summary>
        /// The payload is just the header, the string and the tail, so an unset instance sends
        /// string.Empty.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(test);
            packTail(ba);
        }
        /// <summary>
        /// After getHeader only the one string is read. If a buffer holds more after it, those
        /// bytes are left unread.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref test);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Delivers a code under protocol id 9, followed by nine reserved uint fields.
    /// </summary>
    public class EncryptCodeRespone : MsgHead {
        public EncryptCodeRespone() {
            protocol_id = 9;
        }

        public EncryptCodeRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 返回编码序列
        public uint code;
        // 预留
        public uint reverse1;
        // 预留2
        public uint reverse2;
        // 预留3
        public uint reverse3;
        // 预留4
        public uint reverse4;
        // 预留5
        public uint reverse5;
        // 预留6
        public uint reverse6;
        // 预留7
        public uint reverse7;
        // 预留8
        public uint reverse8;
        // 预留9
        public uint reverse9;
        /// <summary>
        /// All ten uints are written even though only code carries meaning, so the message has a
        /// fixed length of ten values after the header.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(code);
            ba.write(reverse1);
            ba.write(reverse2);
            ba.write(reverse3);
            ba.write(reverse4);
            ba.write(reverse5);
            ba.write(reverse6);
            ba.write(reverse7);
            ba.write(reverse8);
            ba.write(reverse9);
            packTail(ba);
        }
        /// <summary>
        /// The reserved fields must still be read one by one, in order, to keep this reader aligned
        /// with the layout packData writes.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref code);
            ba.read(ref reverse1);
            ba.read(ref reverse2);
            ba.read(ref reverse3);
            ba.read(ref reverse4);
            ba.read(ref reverse5);
            ba.read(ref reverse6);
            ba.read(ref reverse7);
            ba.read(ref reverse8);
            ba.read(ref reverse9);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Asks to seat the player uin at a given room, table and seat.
    /// </summary>
    public class EnterSpecifySeatRequest : MsgHead {
        public EnterSpecifySeatRequest() {
            protocol_id = 10306;
        }

        public EnterSpecifySeatRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM号
        public uint uin;
        // 房间号
        public uint roomId;
        // 房间内桌子号
        public uint tableId;
        // 座位号
        public ushort seatId;
        //===end1.4.0
        public override void packData(ByteArray ba) {
            // seatId is a ushort, so it uses the ushort write overload and is narrower than the
            // three uints before it. Setting it from a uint needs an explicit cast.
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(tableId);
            ba.write(seatId);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref tableId);
            // This must remain a ushort read; reading a uint here would run past the end of the
            // fields packData wrote.
            ba.read(ref seatId);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns only the int result of the seat request.
    /// </summary>
    public class EnterSpecifySeatRespone : MsgHead {
        public EnterSpecifySeatRespone() {
            protocol_id = 110306;
        }

        public EnterSpecifySeatRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 操作结果
        public int result;
        //=============end=1.4.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Carries an error_code under protocol id 190000, which does not follow the
    /// request-plus-100000 pattern of the paired messages.
    /// </summary>
    public class ErrorRespone : MsgHead {
        public ErrorRespone() {
            protocol_id = 190000;
        }

        public ErrorRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 错误ID(具体错误类型,参考KDialog.通用错误类型KDialog.KDialog.error_code_e)
        public int error_code;
        // 非定义协议出现的错误包有包头
        public override void packData(ByteArray ba) {
            // The layout is header, one int and tail, with nothing else, so any message with this
            // id can be decoded without knowing which request caused it.
            packHeader(ba);
            ba.write(error_code);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref error_code);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Reports a list of tasks, each with an id, a status, a completion value and a remaining time.
    /// </summary>
    public class EventTaskInfoRespone : MsgHead {
        public EventTaskInfoRespone() {
            protocol_id = 110087;
        }

        public EventTaskInfoRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        /// <summary>
        /// The list is created empty at construction, so getData always has a list to append to and
        /// packData writes a count of 0 when nothing was added.
        /// </summary>
        public System.Collections.Generic.List<TaskInfo> task_list = new System.Collections.Generic.List<TaskInfo>();
        //=====end 1.3.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            // The count is written before the elements so the reader knows how many to read. For
            // two tasks, the count 2 is followed by four fields for the first task and then four
            // for the second.
            uint num_taskInfo = (uint)task_list.Count;
            ba.write(num_taskInfo);
            // Only these four TaskInfo members are written, in this order. Any other member of
            // TaskInfo is not sent.
            foreach (TaskInfo idx_taskInfo in task_list) {
                ba.write(idx_taskInfo.task_id);
                ba.write(idx_taskInfo.status);
                ba.write(idx_taskInfo.complete_value);
                ba.write(idx_taskInfo.remaining_time);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            // The count starts at 0, so with an empty list on the wire the loop body never runs
            // and task_list stays as it was.
            uint num_taskInfo = 0;
            ba.read(ref num_taskInfo);
            for (uint i_taskInfo = 0; i_taskInfo < num_taskInfo; ++i_taskInfo) {
                // A new TaskInfo is made on each pass so each list entry is a separate object,
                // filled by ref reads before it is added.
                TaskInfo idx_taskInfo = new TaskInfo();
                ba.read(ref idx_taskInfo.task_id);
                ba.read(ref idx_taskInfo.status);
                ba.read(ref idx_taskInfo.complete_value);
                ba.read(ref idx_taskInfo.remaining_time);
                // Entries are appended, not replaced. Calling getData twice on the same instance
                // leaves the first call's entries in front of the second call's.
                task_list.Add(idx_taskInfo);
            }
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends a player uin and a game_typeid so the receiver can place the player quickly.
    /// </summary>
    public class FastIntoRoomRequest : MsgHead {
        public FastIntoRoomRequest() {
            protocol_id = 10024;
        }

        public FastIntoRoomRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm号
        public uint uin;
        // 玩家原队伍id
        public uint game_typeid;
        //=====end 1.2.0
        public override void packData(ByteArray ba) {
            // Layout is two uints: uin, then game_typeid.
            packHeader(ba);
            ba.write(uin);
            ba.write(game_typeid);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref game_typeid);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Newer form of the password verification code request. It adds channel and source after
    /// msisdn, so its layout is not compatible with FindPasswdVerifyCodeRequest.
    /// </summary>
    public class FindPasswdVerifyCodeNewRequest : MsgHead {
        public FindPasswdVerifyCodeNewRequest() {
            protocol_id = 10307;
        }

        public FindPasswdVerifyCodeNewRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 手机号
        public string msisdn = string.Empty;
        //渠道
        public string channel = string.Empty;
        //登录通道
        public uint source;
        //=============end=1.4.0
        public override void packData(ByteArray ba) {
            // msisdn and channel are strings and are written before the uint source. The receiver
            // must read the two strings first.
            packHeader(ba);
            ba.write(msisdn);
            ba.write(channel);
            ba.write(source);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref msisdn);
            ba.read(ref channel);
            ba.read(ref source);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns only an int result for FindPasswdVerifyCodeNewRequest.
    /// </summary>
    public class FindPasswdVerifyCodeNewRespone : MsgHead {
        public FindPasswdVerifyCodeNewRespone() {
            protocol_id = 110307;
        }

        public FindPasswdVerifyCodeNewRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 应答结果
        public int result;
        //============end=1.4.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Older form carrying only the phone number string under id 10043.
    /// </summary>
    public class FindPasswdVerifyCodeRequest : MsgHead {
        public FindPasswdVerifyCodeRequest() {
            protocol_id = 10043;
        }

        public FindPasswdVerifyCodeRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 手机号
        public string msisdn = string.Empty;
        //================end=================================//
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(msisdn);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref msisdn);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns only an int result for FindPasswdVerifyCodeRequest.
    /// </summary>
    public class FindPasswdVerifyCodeRespone : MsgHead {
        public FindPasswdVerifyCodeRespone() {
            protocol_id = 110043;
        }

        public FindPasswdVerifyCodeRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 应答结果
        public int result;
        //================end=================================//
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Announces a catch: the player's nickname, the room, the fish and the coins won.
    /// </summary>
    public class FishBroadcastRespone : MsgHead {
        public FishBroadcastRespone() {
            protocol_id = 110300;
        }

        public FishBroadcastRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 昵称
        public string nick = string.Empty;
        // 房间id
        public uint roomId;
        // 鱼id
        public uint FishId;
        // 金币获取
        public uint coin;
        //==================END=====================//
        public override void packData(ByteArray ba) {
            // The nick string comes first and the three uints follow, so a reader cannot find
            // roomId without reading the string first.
            packHeader(ba);
            ba.write(nick);
            ba.write(roomId);
            ba.write(FishId);
            ba.write(coin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref nick);
            ba.read(ref roomId);
            ba.read(ref FishId);
            ba.read(ref coin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends a player's uin, channel, source and version.
    /// </summary>
    public class FunctionLimitRequest : MsgHead {
        public FunctionLimitRequest() {
            protocol_id = 10348;
        }

        public FunctionLimitRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm
        public uint uin;
        // 渠道
        public string channel = string.Empty;
        // 来源
        public uint source;
        // 版本
        public uint version;
        /// <summary>
        /// The wire order is uin, source, channel, version, which differs from the order the fields
        /// are declared in. The layout follows these write calls, not the declarations.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(source);
            ba.write(channel);
            ba.write(version);
            packTail(ba);
        }
        /// <summary>
        /// Reads source before channel, matching packData's order. Reordering the reads to match
        /// the declarations would break decoding.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref source);
            ba.read(ref channel);
            ba.read(ref version);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns a single int status whose meanings are listed on the field.
    /// </summary>
    public class FunctionLimitRespone : MsgHead {
        public FunctionLimitRespone() {
            protocol_id = 110348;
        }

        public FunctionLimitRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 0 状态正常 1 系统维护 2 玩家IP受限 3 版本提示
        public int status;
        //=========end 1.2.0
        public override void packData(ByteArray ba) {
            // Only status is written, so the reply carries no detail beyond that one value.
            packHeader(ba);
            ba.write(status);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref status);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Carries an unsigned error_code under id 1011.
    /// </summary>
    public class GameSvrStopRequest : MsgHead {
        public GameSvrStopRequest() {
            protocol_id = 1011;
        }

        public GameSvrStopRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 错误ID（具体错误类型，参考KDialog.KDialog.error_code_e）
        public uint error_code;
        /// <summary>
        /// error_code is a uint here, so the uint write overload is used; the value ranges
        /// therefore differ from ErrorRespone's int field.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(error_code);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref error_code);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends source, channel and version, in that order on the wire.
    /// </summary>
    public class GameSvrSwitchRequest : MsgHead {
        public GameSvrSwitchRequest() {
            protocol_id = 10107;
        }

        public GameSvrSwitchRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 登录通道
        public uint source;
        // 渠道
        public string channel = string.Empty;
        // 服务器版本号
        public uint version;
        //=======end 1.0.65
        public override void packData(ByteArray ba) {
            // source is written before channel here too, the same order FunctionLimitRequest uses
            // for these two fields.
            packHeader(ba);
            ba.write(source);
            ba.write(channel);
            ba.write(version);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref source);
            ba.read(ref channel);
            ba.read(ref version);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns a list of switch entries, each an id and a flag.
    /// </summary>
    public class GameSvrSwitchRespone : MsgHead {
        public GameSvrSwitchRespone() {
            protocol_id = 110107;
        }

        public GameSvrSwitchRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        public System.Collections.Generic.List<SwitchData> data = new System.Collections.Generic.List<SwitchData>();
        //========end 1.0.65
        public override void packData(ByteArray ba) {
            packHeader(ba);
            // Writes the count first and then two values per entry. Three entries therefore write
            // the count 3 followed by six values.
            uint num_data = (uint)data.Count;
            ba.write(num_data);
            foreach (SwitchData idx_data in data) {
                ba.write(idx_data.id);
                ba.write(idx_data.flag);
            }
            packTail(ba);
        }
        /// <summary>
        /// Like the other list readers, it appends to data without clearing it first.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            uint num_data = 0;
            ba.read(ref num_data);
            for (uint i_data = 0; i_data < num_data; ++i_data) {
                // Each entry is a new SwitchData that the two ref reads fill before it is added to
                // the list.
                SwitchData idx_data = new SwitchData();
                ba.read(ref idx_data.id);
                ba.read(ref idx_data.flag);
                data.Add(idx_data);
            }
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends only the player's uin under id 10025.
    /// </summary>
    public class GetFreeChatCountRequest : MsgHead {
        public GetFreeChatCountRequest() {
            protocol_id = 10025;
        }

        public GetFreeChatCountRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm号
        public uint uin;
        //被赠送者发来查看剩余互动表情
        //===end 1.2.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns the free count as a single uint, number.
    /// </summary>
    public class GetFreeChatCountRespone : MsgHead {
        public GetFreeChatCountRespone() {
            protocol_id = 110025;
        }

        public GetFreeChatCountRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 返回剩余免费互动表情次数
        public uint number;
        //===end 1.2.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(number);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref number);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends uin and task_id, in that order.
    /// </summary>
    public class GetLivenessGiftRequest : MsgHead {
        public GetLivenessGiftRequest() {
            protocol_id = 10346;
        }

        public GetLivenessGiftRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM
        public uint uin;
        // 任务ID
        public uint task_id;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(task_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref task_id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns result and reward_id. Here result is a uint, while most replies in this namespace
    /// use an int result.
    /// </summary>
    public class GetLivenessGiftRespone : MsgHead {
        public GetLivenessGiftRespone() {
            protocol_id = 110346;
        }

        public GetLivenessGiftRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 结果
        public uint result;
        // 奖品类型
        public uint reward_id;
        /// <summary>
        /// result goes before reward_id, and getData reads them in the same order.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            ba.write(reward_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref reward_id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends only the player's uin under id 10027.
    /// </summary>
    public class GetNickIfUpdateRequest : MsgHead {
        public GetNickIfUpdateRequest() {
            protocol_id = 10027;
        }

        public GetNickIfUpdateRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm号
        public uint uin;
        //发送过来查询更改昵称是否需要花鱼币
        //====end 1.3.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns a single uint whose values 0 and 1 are described on the field.
    /// </summary>
    public class GetNickIfUpdateRespone : MsgHead {
        public GetNickIfUpdateRespone() {
            protocol_id = 110027;
        }

        public GetNickIfUpdateRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 返回是否需要花鱼币更改昵称 0:不需要   1：需要
        public uint number;
        //===end 1.3.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(number);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref number);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends uin and a gift id.
    /// </summary>
    public class GetOnLineGiftRequest : MsgHead {
        public GetOnLineGiftRequest() {
            protocol_id = 10015;
        }

        public GetOnLineGiftRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm号
        public uint uin;
        // 礼包编号
        public uint id;
        /// <summary>
        /// Layout is two uints: uin, then id.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends uin, acti_id and data_id.
    /// </summary>
    public class GetOperateActivityRequest : MsgHead {
        public GetOperateActivityRequest() {
            protocol_id = 10361;
        }

        public GetOperateActivityRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家ID
        public uint uin;
        // 活动ｉｄ
        public uint acti_id;
        // 活动数据ｉｄ
        public uint data_id;
        //===end 1.2.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(acti_id);
            ba.write(data_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref acti_id);
            ba.read(ref data_id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Replies with result followed by the acti_id and data_id it refers to, so a reply can be
    /// matched to its request.
    /// </summary>
    public class GetOperateActivityRespone : MsgHead {
        public GetOperateActivityRespone() {
            protocol_id = 110361;
        }

        public GetOperateActivityRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 结果
        public uint result;
        // 活动ｉｄ
        public uint acti_id;
        // 活动数据ｉｄ
        public uint data_id;
        //==end
        public override void packData(ByteArray ba) {
            // result leads, and the two ids follow in the same order as in
            // GetOperateActivityRequest.
            packHeader(ba);
            ba.write(result);
            ba.write(acti_id);
            ba.write(data_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref acti_id);
            ba.read(ref data_id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends a query type and the query text.
    /// </summary>
    public class GetPlayerPicRequest : MsgHead {
        public GetPlayerPicRequest() {
            protocol_id = 10021;
        }

        public GetPlayerPicRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 消息类型　１为玩家ID　２为真实姓名
        public uint type;
        // 玩家发送过来要查询信息
        public string data = string.Empty;
        //要查询的为玩家
        public override void packData(ByteArray ba) {
            // type is written before data, so the receiver knows how to interpret the string
            // before it reads it.
            packHeader(ba);
            ba.write(type);
            ba.write(data);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref type);
            ba.read(ref data);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns flag and data, using the same uint-then-string layout as GetPlayerPicRequest.
    /// </summary>
    public class GetPlayerPicRespone : MsgHead {
        public GetPlayerPicRespone() {
            protocol_id = 110021;
        }

        public GetPlayerPicRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 消息类型　１为玩家ID　
        public uint flag;
        // 玩家发送过来要查询信息
        public string data = string.Empty;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(flag);
            ba.write(data);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref flag);
            ba.read(ref data);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends only uin under id 10013.
    /// </summary>
    public class GetSevenGiftRequest : MsgHead {
        public GetSevenGiftRequest() {
            protocol_id = 10013;
        }

        public GetSevenGiftRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家mm号
        public uint uin;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends only the requesting uin under id 10370.
    /// </summary>
    public class GiftShopListRequest : MsgHead {
        public GiftShopListRequest() {
            protocol_id = 10370;
        }

        public GiftShopListRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 请求玩家mm号
        public uint uin;
        //=======end 1.2.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns the gift shop as a list of GiftShopInfo entries, each sent as fourteen values.
    /// </summary>
    public class GiftShopListRespone : MsgHead {
        public GiftShopListRespone() {
            protocol_id = 110370;
        }

        public GiftShopListRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        /// <summary>
        /// The list starts empty, so an instance that is packed without being filled sends a count
        /// of 0 and no item fields.
        /// </summary>
        public System.Collections.Generic.List<GiftShopInfo> shopList = new System.Collections.Generic.List<GiftShopInfo>();
        //======end 1.3.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            // The count precedes the items. Each item writes fourteen values in the order shown,
            // so two items mean the count 2 followed by twenty-eight values.
            uint num_shopList = (uint)shopList.Count;
            ba.write(num_shopList);
            // Strings and numbers alternate inside each item, so the reader must follow this exact
            // sequence to stay aligned with the buffer.
            foreach (GiftShopInfo idx_shopList in shopList) {
                ba.write(idx_shopList.itemTypeid);
                ba.write(idx_shopList.itemName);
                ba.write(idx_shopList.itemClass);
                ba.write(idx_shopList.type);
                ba.write(idx_shopList.pos);
                ba.write(idx_shopList.itemLabel);
                ba.write(idx_shopList.currency);
                ba.write(idx_shopList.price);
                ba.write(idx_shopList.discount);
                ba.write(idx_shopList.rewardCoin);
                ba.write(idx_shopList.term);
                ba.write(idx_shopList.pngUrl);
                ba.write(idx_shopList.reverse1);
                ba.write(idx_shopList.reverse2);
            }
            packTail(ba);
        }
        /// <summary>
        /// Reads each item member by member in packData's order and appends it. Entries already in
        /// shopList stay in front of the new ones.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            uint num_shopList = 0;
            ba.read(ref num_shopList);
            for (uint i_shopList = 0; i_shopList < num_shopList; ++i_shopList) {
                // A new GiftShopInfo is made for each item, so entries in the list never share one
                // object.
                GiftShopInfo idx_shopList = new GiftShopInfo();
                ba.read(ref idx_shopList.itemTypeid);
                ba.read(ref idx_shopList.itemName);
                ba.read(ref idx_shopList.itemClass);
                ba.read(ref idx_shopList.type);
                ba.read(ref idx_shopList.pos);
                ba.read(ref idx_shopList.itemLabel);
                ba.read(ref idx_shopList.currency);
                ba.read(ref idx_shopList.price);
                ba.read(ref idx_shopList.discount);
                ba.read(ref idx_shopList.rewardCoin);
                ba.read(ref idx_shopList.term);
                ba.read(ref idx_shopList.pngUrl);
                ba.read(ref idx_shopList.reverse1);
                ba.read(ref idx_shopList.reverse2);
                shopList.Add(idx_shopList);
            }
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends only a uin under id 10376.
    /// </summary>
    public class GiftShopLoginRequest : MsgHead {
        public GiftShopLoginRequest() {
            protocol_id = 10376;
        }

        public GiftShopLoginRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 赠送uin
        public uint uin;
        // end 1.2.0
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns uin, a token string and a reserve string.
    /// </summary>
    public class GiftShopLoginResponse : MsgHead {
        public GiftShopLoginResponse() {
            protocol_id = 110376;
        }

        public GiftShopLoginResponse(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 返回uin
        public uint uin;
        // 登录令牌
        public string token = string.Empty;
        /// <summary>
        /// reserve starts as string.Empty like the other strings, so it is written as an empty
        /// string when nothing sets it.
        /// </summary>
        public string reserve = string.Empty;
        //end 1.2.0
        public override void packData(ByteArray ba) {
            // The two strings follow the uin in the order token, then reserve.
            packHeader(ba);
            ba.write(uin);
            ba.write(token);
            ba.write(reserve);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref token);
            ba.read(ref reserve);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Asks to transfer coin_num coins from uin to the player named by target_name, using passwd.
    /// </summary>
    public class GiveBankCoinRequest : MsgHead {
        public GiveBankCoinRequest() {
            protocol_id = 10062;
        }

        public GiveBankCoinRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM号
        public uint uin;
        // 金币数量
        public uint coin_num;
        // 目标玩家名称（MM号或者昵称）
        public string target_name = string.Empty;
        // 玩家银行二级密码
        public string passwd = string.Empty;
        //====end 1.3.0
        public override void packData(ByteArray ba) {
            // The two uints come first, then the two strings target_name and passwd, in that
            // order.
            packHeader(ba);
            ba.write(uin);
            ba.write(coin_num);
            ba.write(target_name);
            ba.write(passwd);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref coin_num);
            ba.read(ref target_name);
            ba.read(ref passwd);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Sends the player's uin and the friend's f_uin.
    /// </summary>
    public class GiveCoinRequest : MsgHead {
        public GiveCoinRequest() {
            protocol_id = 10054;
        }

        public GiveCoinRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 玩家MM号
        public uint uin;
        // 玩家想帮助的好友UIN
        public uint f_uin;
        /// <summary>
        /// uin is written before f_uin; swapping the writes would swap the two players for the
        /// receiver.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(f_uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref f_uin);
        }
    }
}
namespace FishStructs {

    /// <summary>
    /// Returns the remaining coin count as a single uint.
    /// </summary>
    public class GiveCoinRespone : MsgHead {
        public GiveCoinRespone() {
            protocol_id = 110054;
        }

        public GiveCoinRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 赠送成功后剩余鱼币数量
        public uint coin;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(coin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref coin);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Carries only a gift id under id 110019.
    /// </summary>
    public class GiveOnLineGiftRespone : MsgHead {
        public GiveOnLineGiftRespone() {
            protocol_id = 110019;
        }

        public GiveOnLineGiftRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 礼包编号
        public uint id;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(id);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref id);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Returns a single uint flag giving the reason listed on the field.
    /// </summary>
    public class HitFishMissRespone : MsgHead {
        public HitFishMissRespone() {
            protocol_id = 110030;
        }

        public HitFishMissRespone(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        // 捕鱼无效原因 1.当前点击的鱼已经被打死不存在，属于真实的并发请求 2.皮肤渐变数量未更新成功
        public uint flag;
        //========  end ========//
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(flag);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref flag);
        }
    }
}
namespace FishStructs {
    /// <summary>
    /// Reports a shot at fish: the player, the shot order, two lists of fish ids, three data values
    /// and a robot marker.
    /// </summary>
    public class HitFishRequest : MsgHead {
        public HitFishRequest() {
            protocol_id = 10005;
        }

        public HitFishRequest(byte[] buf) {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
        //捕鱼玩家uin
        public uint uin;
        //发弹顺序  
        public uint order;
        /// <summary>
        /// Both lists hold FishData, but only each element's fishid is written and read, so any
        /// other FishData member does not travel.
        /// </summary>
        public System.Collections.Generic.List<FishData> fishdata = new System.Collections.Generic.List<FishData>();
        public System.Collections.Generic.List<FishData> fishtypeid = new System.Collections.Generic.List<FishData>();
        /// <summary>
        /// fishtypedata is declared after both lists but travels between them, as packData shows.
        /// </summary>
        public uint fishtypedata;
        //包含业务数据显示数据
        public uint fishscreendata;
        //计费数据 
        public uint fishbilldata;
        //是否机器人
        public int is_robot;
        /// <summary>
        /// Layout: uin, order, fishdata count and ids, fishtypedata, fishtypeid count and ids,
        /// fishscreendata, fishbilldata, is_robot. With fish ids 7 and 9 and an empty fishtypeid
        /// list, that is uin, order, 2, 7, 9, fishtypedata, 0, and then the three trailing values.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(order);
            uint num_fishdata = (uint)fishdata.Count;
            ba.write(num_fishdata);
            foreach (FishData idx_fishdata in fishdata) {
                ba.write(idx_fishdata.fishid);
            }
            // This write sits between the two lists. Moving it after the second list would make
            // the receiver read fishtypedata as the second count.
            ba.write(fishtypedata);
            uint num_fishtypeid = (uint)fishtypeid.Count;
            ba.write(num_fishtypeid);
            foreach (FishData idx_fishtypeid in fishtypeid) {
                ba.write(idx_fishtypeid.fishid);
            }
            ba.write(fishscreendata);
            ba.write(fishbilldata);
            // is_robot is an int, not a uint, so the int write overload is used; getData must read
            // it the same way.
            ba.write(is_robot);
            packTail(ba);
        }
        /// <summary>
        /// Reads in exactly packData's order, including fishtypedata between the two lists. Both
        /// lists are appended to, not cleared.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref order);
            uint num_fishdata = 0;
            ba.read(ref num_fishdata);
            // Reads one fishid per element. With a count of 0 nothing is read, and the next value
            // is fishtypedata.
            for (uint i_fishdata = 0; i_fishdata < num_fishdata; ++ i_fishdata) {
                FishData idx_fishdata = new FishData();
                ba.read(ref idx_fishdata.fishid);
                fishdata.Add(idx_fishdata);
            }
            // This read must come before the second count, because that is where packData puts
            // fishtypedata.
            ba.read(ref fishtypedata);
            uint num_fishtypeid = 0;
            ba.read(ref num_fishtypeid);
            // The second list uses the same one-fishid-per-entry format. Its count comes right
            // after fishtypedata.
            for (uint i_fishtypeid = 0; i_fishtypeid < num_fishtypeid; ++ i_fishtypeid) {
                FishData idx_fishtypeid = new FishData();
                ba.read(ref idx_fishtypeid.fishid);
                fishtypeid.Add(idx_fishtypeid);
            }
            ba.read(ref fishscreendata);
            ba.read(ref fishbilldata);
            ba.read(ref is_robot);
        }
    }
}
