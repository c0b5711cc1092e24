/*
 * Message classes for authorization, database requests, competitions, deposits and double-reward
 * notices, each derived from MsgHead. The parameterless constructor sets protocol_id for sending,
 * and the byte[] constructor reads a buffer from offset 0 through getData. packData writes the
 * header, the fields and the tail in a fixed order that getData mirrors field for field, so both
 * must be edited together. The only list, the rank entries, is sent as a uint count followed by
 * five fields per entry. The ids follow no single offset rule: 5031 pairs with 5032 and 5046 with
 * 5047, while the double-reward notices use 120001 and 120002.
 */
using System.Collections.Generic;
using FishStructs;

namespace FishStructs
{
    //验证返回消息体
    public class protoAuthorizeResp : MsgHead
    {
        public protoAuthorizeResp()
        {
            // Id 109001 lies outside the 5000 range used by most messages in this file.
            protocol_id = 109001;
        }

        public protoAuthorizeResp(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }

        /// <summary>
        /// errcode is written and read first, ahead of uin, nick and note.
        /// </summary>
        public int errcode = new int();
        public uint uin = new uint();
        public string nick = string.Empty;
        public string note = string.Empty;
        /// <summary>
        /// newuser travels as a signed int, not a bool.
        /// </summary>
        public int newuser = new int();


        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(errcode);
            ba.write(uin);
            ba.write(nick);
            ba.write(note);
            ba.write(newuser);


            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref errcode);
            ba.read(ref uin);
            ba.read(ref nick);
            ba.read(ref note);
            ba.read(ref newuser);
        }
    }

	//协议  数据库数据 
	public class protoBgUserDataRequest : MsgHead
	{
		public protoBgUserDataRequest() {
			protocol_id = 5031;
		}

		public protoBgUserDataRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// priority and index precede sql. The reply class 5032 also carries a uint named index.
		/// </summary>
		public int priority = new int();
		public uint index = new uint();
		public string sql = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(priority);
			ba.write(index);
			ba.write(sql);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref priority);
			ba.read(ref index);
			ba.read(ref sql);
		}
	}

	public class protoBgUserDataRespone : MsgHead
	{
		public protoBgUserDataRespone() {
			protocol_id = 5032;
		}

		public protoBgUserDataRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// result comes before index here, while in the request index follows priority.
		/// </summary>
		public int result = new int();
		public uint index = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(result);
			ba.write(index);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref index);
		}
	}

	//比赛 玩家游戏币变化通知
	public class protoCompetGain : MsgHead
	{
		public protoCompetGain() {
			protocol_id = 5041;
		}

		public protoCompetGain(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// scheduleId is a signed int while roomId is uint. Every competition message below begins
		/// with this same scheduleId, roomId pair.
		/// </summary>
		public int scheduleId = new int();
		public uint roomId = new uint();
		public uint uin = new uint();
		/// <summary>
		/// gain is unsigned, so this notice cannot express a negative change. nick follows it as
		/// the last field.
		/// </summary>
		public uint gain = new uint();
		public string nick = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			ba.write(uin);
			ba.write(gain);
			ba.write(nick);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref gain);
			ba.read(ref nick);
		}
	}

	//本期比赛通知
	public class protoCompetNotify : MsgHead
	{
		public protoCompetNotify() {
			protocol_id = 5042;
		}

		public protoCompetNotify(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();
		public int flag = new int();	//开始0/结束1


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			ba.write(flag);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref flag);	//开始0/结束1
		}
	}

	//当前比赛排名信息协议请求
	public class protoCompetRankRequestNew : MsgHead
	{
		/// <summary>
		/// This request, 5043, asks for the rank list, and its reply uses id 5045.
		/// </summary>
		public protoCompetRankRequestNew() {
			protocol_id = 5043;
		}

		public protoCompetRankRequestNew(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
		}
	}

	//返回当前比赛排名信息
	public class protoCompetRankResponeNew : MsgHead
	{
		public protoCompetRankResponeNew() {
			protocol_id = 5045;
		}

		public protoCompetRankResponeNew(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();
		/// <summary>
		/// These are the rank entries. Each ArenaRankInfo goes out as uin, nick, score, rank,
		/// reward_flag.
		/// </summary>
		public List<ArenaRankInfo> vecRank = new List<ArenaRankInfo>();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			// For example, 2 entries write scheduleId, roomId, count 2, then ten values, five per
			// entry in member order. An empty list writes count 0, and the tail follows at once.
			uint vecRank_size = (uint)vecRank.Count;
			ba.write(vecRank_size);
			foreach( ArenaRankInfo member in vecRank ) {
				ba.write(member.uin);
				ba.write(member.nick);
				ba.write(member.score);
				ba.write(member.rank);
				ba.write(member.reward_flag);
			}
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			uint vecRank_size = 0;
			ba.read(ref vecRank_size);
			// The loop runs exactly the count read just above. Entries are appended in send order,
			// so vecRank grows if getData runs twice on one object.
			for( uint i = 0; i < vecRank_size; ++i)
			{
				ArenaRankInfo instance = new ArenaRankInfo();
				ba.read(ref instance.uin);
				ba.read(ref instance.nick);
				ba.read(ref instance.score);
				ba.read(ref instance.rank);
				ba.read(ref instance.reward_flag);
				vecRank.Add(instance);
			}
		}
	}

	//领取奖品请求
	public class protoCompetRewardRequest : MsgHead
	{
		public protoCompetRewardRequest() {
			protocol_id = 5046;
		}

		public protoCompetRewardRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();
		/// <summary>
		/// uin is the third field, after the scheduleId and roomId pair, and the reply 5047 repeats
		/// the same three before result.
		/// </summary>
		public uint uin = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			ba.write(uin);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
		}
	}

	//回复领取奖品的请求
	public class protoCompetRewardRespone : MsgHead
	{
		public protoCompetRewardRespone() {
			protocol_id = 5047;
		}

		public protoCompetRewardRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();
		public uint uin = new uint();
		/// <summary>
		/// result is a uint, unlike the signed result fields in other replies, and must be read
		/// with the same type.
		/// </summary>
		public uint result = new uint();	//0成功， 1失败， 2未到时间，不能领， 3比赛未开始不能领 ，4领取过了不能再领， 5无此昵称


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			ba.write(uin);
			ba.write(result);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref result);	//0成功， 1失败， 2未到时间，不能领， 3比赛未开始不能领 ，4领取过了不能再领， 5无此昵称
		}
	}

	//比赛期次时间段协议，这个协议里包含的比赛信息已经是最新的，无论档期时间是否已经过了或者以后，排行榜在该时间段内一直有效
	public class protoCompetSchedule : MsgHead
	{
		public protoCompetSchedule() {
			protocol_id = 5040;
		}

		public protoCompetSchedule(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();
		public uint roomId = new uint();
		/// <summary>
		/// competbegin and competend are uints written begin before end. Nothing in this class
		/// compares or orders them.
		/// </summary>
		public uint competbegin = new uint();
		public uint competend = new uint();
		public int flag = new int();	//0数字为开始 ，1为结束 ，2为（领奖时间）


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);
			ba.write(roomId);
			ba.write(competbegin);
			ba.write(competend);
			ba.write(flag);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref competbegin);
			ba.read(ref competend);
			ba.read(ref flag);	//0数字为开始 ，1为结束 ，2为（领奖时间）
		}
	}

	//用户某天积分与排名请求
	public class protoCompetUserScoreRequest : MsgHead
	{
		public protoCompetUserScoreRequest() {
			protocol_id = 5048;
		}

		public protoCompetUserScoreRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();	//期次Id
		public uint roomId = new uint();
		public uint uin = new uint();
		public uint dateFlag = new uint();	//1为第一天


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);	//期次Id
			ba.write(roomId);
			ba.write(uin);
			ba.write(dateFlag);	//1为第一天
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);	//期次Id
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref dateFlag);	//1为第一天
		}
	}

	//用户某天的积分和排名回复
	public class protoCompetUserScoreRespone : MsgHead
	{
		public protoCompetUserScoreRespone() {
			protocol_id = 5049;
		}

		public protoCompetUserScoreRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public int scheduleId = new int();	//期次Id
		public uint roomId = new uint();
		public uint uin = new uint();
		public uint dateFlag = new uint();	//1为第一天
		/// <summary>
		/// score is a long and rank a signed int. Their types must stay the same in packData and
		/// getData because the ByteArray overload is picked by the field's type.
		/// </summary>
		public long score = new long();
		public int rank = new int();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(scheduleId);	//期次Id
			ba.write(roomId);
			ba.write(uin);
			ba.write(dateFlag);	//1为第一天
			ba.write(score);
			ba.write(rank);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);	//期次Id
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref dateFlag);	//1为第一天
			ba.read(ref score);
			ba.read(ref rank);
		}
	}

	//充值 game_svr => bg_svr
	public class protoDepositWealthRequest : MsgHead
	{
		public protoDepositWealthRequest() {
			protocol_id = 5119;
		}

		public protoDepositWealthRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		/// <summary>
		/// The four amounts are long, so they can be negative. The order coin, ticket, fishCoin,
		/// fishTicket must match on both sides.
		/// </summary>
		public long coin = new long();
		public long ticket = new long();
		public long fishCoin = new long();
		public long fishTicket = new long();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(coin);
			ba.write(ticket);
			ba.write(fishCoin);
			ba.write(fishTicket);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref fishCoin);
			ba.read(ref fishTicket);
		}
	}

	//充值回复 bg_svr => game_svr
	public class protoDepositWealthRespone : MsgHead
	{
		public protoDepositWealthRespone() {
			protocol_id = 5120;
		}

		public protoDepositWealthRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public long coin = new long();
		public long ticket = new long();
		/// <summary>
		/// The reply carries coin and ticket, then leftCoin and leftTicket, with no fish amounts,
		/// and result comes last.
		/// </summary>
		public long leftCoin = new long();
		public long leftTicket = new long();
		public int result = new int();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(coin);
			ba.write(ticket);
			ba.write(leftCoin);
			ba.write(leftTicket);
			ba.write(result);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref leftCoin);
			ba.read(ref leftTicket);
			ba.read(ref result);
		}
	}

	//激活双倍赏金
	public class protoDoubleRewardNotice : MsgHead
	{
		public protoDoubleRewardNotice() {
			protocol_id = 120001;
		}

		public protoDoubleRewardNotice(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// seatId is a short, so it goes through the short overloads of write and read, and
		/// timeLeft follows as an int.
		/// </summary>
		public short seatId = new short();
		public int timeLeft = new int();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(seatId);
			ba.write(timeLeft);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref seatId);
			ba.read(ref timeLeft);
		}
	}

	/// <summary>
	/// Notice 120002 carries a short seat followed by a uint fish instance id.
	/// </summary>
	public class protoDoubleRewardReady : MsgHead
	{
		public protoDoubleRewardReady() {
			protocol_id = 120002;
		}

		public protoDoubleRewardReady(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public short seatId = new short();
		public uint fishInsId = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(seatId);
			ba.write(fishInsId);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref seatId);
			ba.read(ref fishInsId);
		}
	}
}
