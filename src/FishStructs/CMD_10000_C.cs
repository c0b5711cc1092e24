/*
 * Message classes for a request/response protocol, each with a numeric protocol id and a fixed
 * field layout. Every class derives from MsgHead. Its parameterless constructor sets protocol_id
 * for an outgoing message, and its byte[] constructor wraps the buffer in a ByteArray at offset 0
 * and calls getData to fill the fields. packData writes the header, then the fields in a fixed
 * order, then the tail. getData reads the header and then the same fields in the same order, so
 * any change to one must be made to the other. Lists travel as a uint count followed by their
 * elements, and each response paired with a request here uses the request id plus 100000, as 10100
 * and 110100.
 */
using System.Collections.Generic;
using FishStructs;

namespace FishStructs
{
    // upload file request
    public class UploadRequest : MsgHead
	{
		/// <summary>
		/// This is the constructor for sending; the byte[] constructor below does not assign
		/// protocol_id itself.
		/// </summary>
		public UploadRequest() {
			protocol_id = 10100;
		}

		/// <summary>
		/// Decodes a received message starting at offset 0, so the buffer must begin with what
		/// getHeader reads, followed by exactly this class's fields in packData's order.
		/// </summary>
		public UploadRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint version = new uint();
		public uint vertype = new uint();
		public string fname = string.Empty;
		public string fmd5 = string.Empty;
		public uint is_need_data = new uint();
		/// <summary>
		/// This byte list is sent as a uint count and then one write call per byte. getData
		/// rebuilds it by appending, so running getData again on the same object adds to the bytes
		/// it already holds.
		/// </summary>
		public List<byte> fbuf = new List<byte>();
		public uint source = new uint();

		public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(version);
            ba.write(vertype);
            ba.write(fname);
            ba.write(fmd5);
            ba.write(is_need_data);

			// The count goes first so the reader knows how many single-byte reads follow. For 3
			// bytes the stream holds count 3, the three bytes, then source; an empty list writes
			// count 0 and goes straight on to source.
			uint fbuf_size = (uint)fbuf.Count;
			ba.write(fbuf_size);
			foreach( byte member in fbuf ) {
				ba.write(member);
			}
			// source follows the variable-length byte list, so its position in the stream depends
			// on the list's length.
			ba.write(source);
            packTail(ba);
        }

	    public override void getData(ByteArray ba)
	    {
		    getHeader(ba);
		    ba.read(ref version);
		    ba.read(ref vertype);
		    ba.read(ref fname);
		    ba.read(ref fmd5);
		    ba.read(ref is_need_data);

		    // The count bounds the loop below; when it is 0 the loop is skipped and the next uint
		    // read is source.
		    uint fbuf_size = 0;
		    ba.read(ref fbuf_size);
		    // Each pass reads one byte into a fresh local and appends it to fbuf, which is not
		    // cleared first.
		    for( uint i = 0; i < fbuf_size; ++i)
		    {
			    byte ch = 0;
			    ba.read(ref ch);
			    fbuf.Add(ch);
		    }
		    // source can only be read once the whole byte list has been consumed, because it sits
		    // after the list on the wire.
		    ba.read(ref source);
	    }
	}

    // upload FileResponse
    public class UploadResponse : MsgHead
    {
        public UploadResponse()
        {
            // This is the upload reply id, equal to the request's 10100 plus 100000.
            protocol_id = 110100;
        }

        public UploadResponse(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }

        public uint version = new uint();
        public string fname = string.Empty;
        /// <summary>
        /// result is a signed int, while most fields here are uint. The read must use the same type
        /// as the write because the ByteArray overload is chosen by the field's static type.
        /// </summary>
        public int result = new int();


        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(version);
            ba.write(fname);
            ba.write(result);


            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref version);
            ba.read(ref fname);
            ba.read(ref result);
        }
    }

	//unity 向server 发送一个道具请求  使用道具请求
	public class UseObjectItemRequest : MsgHead
	{
		public UseObjectItemRequest() {
			protocol_id = 10078;
		}

		public UseObjectItemRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint item_id = new uint();
		public uint item_typeid = new uint();
		/// <summary>
		/// The three strings follow the three uints in this order. Reordering them on only one side
		/// would silently move values between address, consignee and phone.
		/// </summary>
		public string address = string.Empty;
		public string consignee = string.Empty;
		public string phone = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(item_id);
			ba.write(item_typeid);
			ba.write(address);
			ba.write(consignee);
			ba.write(phone);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref item_id);
			ba.read(ref item_typeid);
			ba.read(ref address);
			ba.read(ref consignee);
			ba.read(ref phone);
		}
	}

	/// <summary>
	/// This is the reply to item-use request 10078. It carries only uin and item_typeid, with no
	/// item_id and none of the address strings.
	/// </summary>
	public class UseObjectItemRespone : MsgHead
	{
		public UseObjectItemRespone() {
			protocol_id = 110078;
		}

		public UseObjectItemRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint item_typeid = new uint();


		public override void packData(ByteArray ba) {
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

	//unity 向server 发送一个道具请求  使用道具请求
	public class UseTelFareItemRequest : MsgHead
	{
		public UseTelFareItemRequest() {
			protocol_id = 10077;
		}

		public UseTelFareItemRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint item_id = new uint();
		public uint item_typeid = new uint();
		public string msisdn = string.Empty;
		/// <summary>
		/// verify_code is sent as a uint after the string msisdn, so it holds a number and cannot
		/// represent leading zeros.
		/// </summary>
		public uint verify_code = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(item_id);
			ba.write(item_typeid);
			ba.write(msisdn);
			ba.write(verify_code);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref item_id);
			ba.read(ref item_typeid);
			ba.read(ref msisdn);
			ba.read(ref verify_code);
		}
	}

	/// <summary>
	/// This reply has the same two-field layout as the other item-use reply, under id 110077.
	/// </summary>
	public class UseTelFareItemRespone : MsgHead
	{
		public UseTelFareItemRespone() {
			protocol_id = 110077;
		}

		public UseTelFareItemRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint item_typeid = new uint();


		public override void packData(ByteArray ba) {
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

	//分享接受的请求
	public class UserAcceptShareRequest : MsgHead
	{
		public UserAcceptShareRequest() {
			protocol_id = 10091;
		}

		public UserAcceptShareRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		/// <summary>
		/// share_uin comes right after uin, and both are uint. A swap on one side would pass
		/// unnoticed by the reader.
		/// </summary>
		public uint share_uin = new uint();
		public string channel = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(share_uin);
			ba.write(channel);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref share_uin);
			ba.read(ref channel);
		}
	}

	/// <summary>
	/// This is the reply to share-accept request 10091, and it carries only uin.
	/// </summary>
	public class UserAcceptShareRespone : MsgHead
	{
		public UserAcceptShareRespone() {
			protocol_id = 110091;
		}

		public UserAcceptShareRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();


		public override void packData(ByteArray ba) {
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

	//通过这个协议，前端可获取到自己的参赛信息
	public class UserCompetInfoRequest : MsgHead
	{
		public UserCompetInfoRequest() {
			protocol_id = 10316;
		}

		public UserCompetInfoRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint roomId = new uint();


		public override void packData(ByteArray ba) {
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

	/// <summary>
	/// This is the reply to 10316. It holds no uin or roomId, only the five values below.
	/// </summary>
	public class UserCompetInfoRespone : MsgHead
	{
		public UserCompetInfoRespone() {
			protocol_id = 110316;
		}

		public UserCompetInfoRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// costType is the only signed field in this reply; the others are uint.
		/// </summary>
		public int costType = new int();
		public uint costNum = new uint();
		public uint rank = new uint();
		public uint maxScore = new uint();
		/// <summary>
		/// reserve is written and read like the other fields, so it still takes up its place in the
		/// message.
		/// </summary>
		public uint reserve = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(costType);
			ba.write(costNum);
			ba.write(rank);
			ba.write(maxScore);
			ba.write(reserve);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref costType);
			ba.read(ref costNum);
			ba.read(ref rank);
			ba.read(ref maxScore);
			ba.read(ref reserve);
		}
	}

	//用户货币信息回复
	public class UserCurrencyRespone : MsgHead
	{
		public UserCurrencyRespone() {
			protocol_id = 110084;
		}

		public UserCurrencyRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint money = new uint();
		public uint coin = new uint();
		public uint ticket = new uint();
		/// <summary>
		/// The five uints are written and read in this order: uin, money, coin, ticket, trumpet.
		/// </summary>
		public uint trumpet = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(money);
			ba.write(coin);
			ba.write(ticket);
			ba.write(trumpet);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref money);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref trumpet);
		}
	}

    //用户进入大厅请求
    public class UserEnterHallRequest : MsgHead
    {
        public UserEnterHallRequest() {
            // Id 1013 is the one request id in this file that lies outside the 10000 range.
            protocol_id = 1013;
        }

        public UserEnterHallRequest(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }

        public uint uin = new uint();


        public override void packData(ByteArray ba) {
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

	public class UserItemRespone : MsgHead
	{
		public UserItemRespone() {
			protocol_id = 110083;
		}

		public UserItemRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// Each PkgInfo entry goes on the wire as item_id, item_typeid and num, after a leading
		/// uint count.
		/// </summary>
		public List<PkgInfo> pkg_list = new List<PkgInfo>();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			// For example, two entries write count 2 followed by six values: item_id, item_typeid
			// and num of the first entry, then the same three of the second.
			uint pkg_list_size = (uint)pkg_list.Count;
			ba.write(pkg_list_size);
			foreach( PkgInfo member in pkg_list ) {
				ba.write(member.item_id);
				ba.write(member.item_typeid);
				ba.write(member.num);
			}
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint pkg_list_size = 0;
			ba.read(ref pkg_list_size);
			for( uint i = 0; i < pkg_list_size; ++i)
			{
				// A new PkgInfo is created for every entry, and its three reads must stay in
				// packData's member order. Entries are appended, so index i matches the i-th entry
				// that was written.
				PkgInfo instance = new PkgInfo();
				ba.read(ref instance.item_id);
				ba.read(ref instance.item_typeid);
				ba.read(ref instance.num);
				pkg_list.Add(instance);
			}
		}
	}

	//查当前用户的昨日排名
	public class UserRankRequest : MsgHead
	{
		public UserRankRequest() {
			protocol_id = 10073;
		}

		public UserRankRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		public uint room_id = new uint();	//房间id


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(room_id);	//房间id
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref room_id);	//房间id
		}
	}

	/// <summary>
	/// This is the reply to rank request 10073. It carries rank then score and echoes neither uin
	/// nor room_id.
	/// </summary>
	public class UserRankRespone : MsgHead
	{
		public UserRankRespone() {
			protocol_id = 110073;
		}

		public UserRankRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint rank = new uint();
		public uint score = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(rank);
			ba.write(score);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref rank);
			ba.read(ref score);
		}
	}

	//分享请求
	public class UserShareRequest : MsgHead
	{
		public UserShareRequest() {
			protocol_id = 10090;
		}

		public UserShareRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		/// <summary>
		/// channel is a string that follows uin; the share-accept request repeats the same pair
		/// with share_uin between them.
		/// </summary>
		public string channel = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(channel);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref channel);
		}
	}

	public class UserShareRespone : MsgHead
	{
		public UserShareRespone() {
			protocol_id = 110090;
		}

		public UserShareRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// This reply to share request 10090 carries only uin.
		/// </summary>
		public uint uin = new uint();


		public override void packData(ByteArray ba) {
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

	//unity 向server 发送一个验证验证码 的请求  校验手机验证码是否有效
	public class VerifyCodeRequest : MsgHead
	{
		public VerifyCodeRequest() {
			protocol_id = 10071;
		}

		public VerifyCodeRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();
		/// <summary>
		/// msisdn is the same string field that the tel-fare request sends, but here it is followed
		/// by no code.
		/// </summary>
		public string msisdn = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uin);
			ba.write(msisdn);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref msisdn);
		}
	}

	public class VerifyCodeRespone : MsgHead
	{
		public VerifyCodeRespone() {
			protocol_id = 110071;
		}

		public VerifyCodeRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public uint uin = new uint();


		public override void packData(ByteArray ba) {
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

	//vip reward
	public class VipRewardRespone : MsgHead
	{
		public VipRewardRespone() {
			protocol_id = 110067;
		}

		public VipRewardRespone(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// Each VipRewardInfo is sent as vip_level then status, after the uint count.
		/// </summary>
		public List<VipRewardInfo> vip_reward_list = new List<VipRewardInfo>();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			uint vip_reward_list_size = (uint)vip_reward_list.Count;
			ba.write(vip_reward_list_size);
			foreach( VipRewardInfo member in vip_reward_list ) {
				ba.write(member.vip_level);
				ba.write(member.status);
			}
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint vip_reward_list_size = 0;
			ba.read(ref vip_reward_list_size);
			// Entries are rebuilt in send order and appended, so vip_reward_list grows if getData
			// runs twice on one object.
			for( uint i = 0; i < vip_reward_list_size; ++i)
			{
				VipRewardInfo instance = new VipRewardInfo();
				ba.read(ref instance.vip_level);
				ba.read(ref instance.status);
				vip_reward_list.Add(instance);
			}
		}
	}

	/// <summary>
	/// This login request, id 11025, has two strings after the header, uid then session, and no
	/// numeric fields.
	/// </summary>
	public class XiaomiClientLoginInRequest : MsgHead
	{
		public XiaomiClientLoginInRequest() {
			protocol_id = 11025;
		}

		public XiaomiClientLoginInRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public string uid = string.Empty;
		public string session = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uid);
			ba.write(session);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uid);
			ba.read(ref session);
		}
	}

	public class XiaomiClientLoginInResponse : MsgHead
	{
		public XiaomiClientLoginInResponse() {
			protocol_id = 111025;
		}

		public XiaomiClientLoginInResponse(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// This signed int is the only field of reply 111025.
		/// </summary>
		public int result = new int();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}

	public class XiaomiClientPayRequest : MsgHead
	{
		public XiaomiClientPayRequest() {
			protocol_id = 11026;
		}

		public XiaomiClientPayRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public string uid = string.Empty;
		/// <summary>
		/// money is a uint, so it cannot carry a negative amount. It follows uid on the wire.
		/// </summary>
		public uint money = new uint();


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(uid);
			ba.write(money);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uid);
			ba.read(ref money);
		}
	}

	public class XiaomiClientPayResponse : MsgHead
	{
		public XiaomiClientPayResponse() {
			protocol_id = 111026;
		}

		public XiaomiClientPayResponse(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// This is the reply to 11026: result first, then the strings orderid and data, read back
		/// in that order.
		/// </summary>
		public int result = new int();
		public string orderid = string.Empty;
		public string data = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(result);
			ba.write(orderid);
			ba.write(data);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref orderid);
			ba.read(ref data);
		}
	}

	/// <summary>
	/// This request has fourteen fields, mostly strings. payFee and productCount, at positions
	/// seven and ten, are the only uints, and sender and receiver must agree on this exact order.
	/// </summary>
	public class XiaomiPayResultRequest : MsgHead
	{
		public XiaomiPayResultRequest() {
			protocol_id = 11027;
		}

		public XiaomiPayResultRequest(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public string appId = string.Empty;
		public string cpOrderId = string.Empty;
		public string cpUserInfo = string.Empty;
		public string uid = string.Empty;
		public string orderId = string.Empty;
		public string orderStatus = string.Empty;
		public uint payFee = new uint();
		public string productCode = string.Empty;
		public string productName = string.Empty;
		public uint productCount = new uint();
		public string payTime = string.Empty;
		public string orderConsumeType = string.Empty;
		public string partnerGiftConsume = string.Empty;
		/// <summary>
		/// signature is the last field both written and read, and it is carried as a plain string
		/// like the others.
		/// </summary>
		public string signature = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(appId);
			ba.write(cpOrderId);
			ba.write(cpUserInfo);
			ba.write(uid);
			ba.write(orderId);
			ba.write(orderStatus);
			ba.write(payFee);
			ba.write(productCode);
			ba.write(productName);
			ba.write(productCount);
			ba.write(payTime);
			ba.write(orderConsumeType);
			ba.write(partnerGiftConsume);
			ba.write(signature);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref appId);
			ba.read(ref cpOrderId);
			ba.read(ref cpUserInfo);
			ba.read(ref uid);
			ba.read(ref orderId);
			ba.read(ref orderStatus);
			ba.read(ref payFee);
			ba.read(ref productCode);
			ba.read(ref productName);
			ba.read(ref productCount);
			ba.read(ref payTime);
			ba.read(ref orderConsumeType);
			ba.read(ref partnerGiftConsume);
			ba.read(ref signature);
		}
	}

	public class XiaomiPayResultResponse : MsgHead
	{
		public XiaomiPayResultResponse() {
			protocol_id = 111027;
		}

		public XiaomiPayResultResponse(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// errcode is a signed int, read before the errMsg string.
		/// </summary>
		public int errcode = new int();
		public string errMsg = string.Empty;


		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(errcode);
			ba.write(errMsg);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref errcode);
			ba.read(ref errMsg);
		}
	}


}
