/*
 * Defines the byte layout used by network messages. ByteArray either builds an outgoing byte list
 * or walks an incoming array. It stores integers in network (big-endian) order and strings as a
 * two-byte length followed by UTF-8 bytes. MsgHead lays down a 16-byte header of data_len,
 * protocol_id and check_data. Each packData override writes that header and appends its fields.
 * packTail then patches the total length and a CRC64 of the whole buffer back into the header.
 * Each message has a parameterless constructor that sets its protocol id for sending and a byte[]
 * constructor that decodes a received buffer through getData, which must read fields in the order
 * packData writes them.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace FishStructs {
/// <summary>
/// One seated player inside a table entry, serialized as nick, coin, seatId in that order.
/// </summary>
public class PlayerInfo{
	public string nick = string.Empty;
	public uint coin;
	public byte seatId;
}

public class RoomTableRespone : MsgHead{
	public Dictionary<ushort,List<PlayerInfo>> table = new Dictionary<ushort, List<PlayerInfo>> ();
	public RoomTableRespone(){
		protocol_id = 110305;
	}
	/// <summary>
	/// When decoding, protocol_id comes from the header in the buffer rather than from the default
	/// constructor.
	/// </summary>
	public RoomTableRespone(byte[] buf){
		ByteArray ba = new ByteArray(buf);
		getData(ba);
	}
	public override void packData (ByteArray ba){
		packHeader(ba);
		// The table count and each player count are written as int but read back by getData as
		// uint; both use the same four big-endian bytes.
		int size = table.Count;
		ba.write(size);
		foreach(KeyValuePair<ushort,List<PlayerInfo>> item in table){
			ba.write(item.Key);
			ba.write(item.Value.Count);
			foreach(PlayerInfo info in item.Value){
				ba.write(info.nick);
				ba.write(info.coin);
				ba.write(info.seatId);
			}
		}
		packTail(ba);
	}
	public override void getData (ByteArray ba){
		getHeader(ba);
		uint tablesize = 0;
		ba.read(ref tablesize);
		for(uint i = 0;i < tablesize;i++){
			ushort tableId = 0;
			uint count = 0;
			List<PlayerInfo> infolist = new List<PlayerInfo>();
			ba.read(ref tableId);
			ba.read(ref count);
			for(uint j = 0;j < count;j++){
				PlayerInfo info = new PlayerInfo();
				ba.read(ref info.nick);
				ba.read(ref info.coin);
				ba.read(ref info.seatId);
				infolist.Add(info);
			}
			// Dictionary.Add throws if the same table id appears twice in one message, and the
			// decode stops there.
			table.Add(tableId,infolist);
		}
	}
}

/// <summary>
/// One instance works in a single mode. The parameterless constructor sets up writing into a
/// growing list. The array constructors set up reading with the readPos cursor. Each constructor
/// leaves the other mode's storage unset.
/// </summary>
public class ByteArray
{
	/// <summary>
	/// Cursor into readBytes; each read advances it by the bytes it consumed, so reads must follow
	/// the order in which the values were written.
	/// </summary>
	public int readPos;
	List<byte> writeBytes;
	byte[] readBytes;

	public ByteArray ()
	{
		writeBytes = new List<byte> ();
	}
	
	public ByteArray (byte[] data, int pos = 0)
	{
		readBytes = data;
		readPos = pos;
	}
	
	/// <summary>
	/// Reads from the UTF-8 encoding of the given string.
	/// </summary>
	public ByteArray (string data, int pos = 0)
	{
		readBytes = Encoding.UTF8.GetBytes (data);
		readPos = pos;
	}
	
	/// <summary>
	/// Counts written bytes only; packTail uses it as the message's data_len.
	/// </summary>
	public int size 
	{
		get{ 
			return writeBytes.Count; 
		}
	}

	public bool end{
		get{ 
			return readPos >= readBytes.Length;
		}
	}

	public byte[] getBytes ()
	{
		return writeBytes.ToArray ();
	}
	
	public string getStr ()
	{
		return Encoding.UTF8.GetString (getBytes());
	}

	/// <summary>
	/// Inserts a big-endian ushort at byte offset p and shifts the later bytes right by two.
	/// </summary>
	public void insert(ushort v,int p){
		v = (ushort)System.Net.IPAddress.HostToNetworkOrder ((short)v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.InsertRange (p, sv);
	}

	/// <summary>
	/// Overwrites four bytes starting at p in big-endian order without changing the length, so p +
	/// 4 must not exceed size; packTail uses offset 0 for data_len.
	/// </summary>
	public void update(uint v,int p){
		v = (uint)System.Net.IPAddress.HostToNetworkOrder ((int)v);
		byte[] sv = BitConverter.GetBytes(v);
		for (int i = 0; i < sv.Length; i++) {
			writeBytes[p + i] = sv[i];
		}
	}

	/// <summary>
	/// Overwrites eight bytes at p the same way; packTail uses offset 8, where check_data sits
	/// after two four-byte fields.
	/// </summary>
	public void update(ulong v,int p){
		v = (ulong)System.Net.IPAddress.HostToNetworkOrder ((long)v);
		byte[] sv = BitConverter.GetBytes(v);
		for (int i = 0; i < sv.Length; i++) {
			writeBytes[p + i] = sv[i];
		}
	}

	public void write (byte v)
	{
		writeBytes.Add (v);
	}
	
	public void write (short v)
	{
		v = System.Net.IPAddress.HostToNetworkOrder (v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (ushort v)
	{
		// The cast through short keeps the bit pattern, so values above 32767 still swap
		// correctly. For example, 0x1234 is stored as the bytes 0x12 then 0x34.
		v = (ushort)System.Net.IPAddress.HostToNetworkOrder ((short)v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (int v)
	{
		v = System.Net.IPAddress.HostToNetworkOrder (v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (uint v)
	{
		v = (uint)System.Net.IPAddress.HostToNetworkOrder ((int)v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (long v)
	{
		v = System.Net.IPAddress.HostToNetworkOrder (v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (ulong v)
	{
		v = (ulong)System.Net.IPAddress.HostToNetworkOrder ((long)v);
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}

	/// <summary>
	/// Floats and doubles are stored in host byte order without swapping, unlike the integer
	/// writers; the matching reads do not swap either.
	/// </summary>
	public void write (float v)
	{
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}

	public void write (double v)
	{
		byte[] sv = BitConverter.GetBytes (v);
		writeBytes.AddRange (sv);
	}
	
	public void write (string v)
	{
		byte[] sv = Encoding.UTF8.GetBytes (v);
		write (sv);
	}
	
	/// <summary>
	/// The length is prefixed as a two-byte ushort, so it wraps once input exceeds 65535 bytes. For
	/// example, 70000 bytes record a length of 4464 while all 70000 bytes are appended.
	/// </summary>
	public void write (byte[] v)
	{
		write ((ushort)v.Length);
		writeBytes.AddRange (v);
	}
	
	/// <summary>
	/// Each read throws when fewer bytes remain than the type needs, and readPos is left where it
	/// was.
	/// </summary>
	public void read (ref byte v)
	{
		v = readBytes [readPos];
		readPos++;
	}
	
	public void read (ref short v)
	{
		v = BitConverter.ToInt16 (readBytes, readPos);
		v = System.Net.IPAddress.NetworkToHostOrder (v);
		readPos += 2;
	}
	
	public void read (ref ushort v)
	{
		v = BitConverter.ToUInt16 (readBytes, readPos);
		v = (ushort)System.Net.IPAddress.NetworkToHostOrder ((short)v);
		readPos += 2;
	}

	public void read (ref int v)
	{
		v = BitConverter.ToInt32 (readBytes, readPos);
		v = System.Net.IPAddress.NetworkToHostOrder (v);
		readPos += 4;
	}
	
	public void read (ref uint v)
	{
		v = BitConverter.ToUInt32 (readBytes, readPos);
		v = (uint)System.Net.IPAddress.NetworkToHostOrder ((int)v);
		readPos += 4;
	}
	
	public void read (ref long v)
	{
		v = BitConverter.ToInt64 (readBytes, readPos);
		v = System.Net.IPAddress.NetworkToHostOrder (v);
		readPos += 8;
	}
	
	public void read (ref ulong v)
	{
		v = BitConverter.ToUInt64 (readBytes, readPos);
		v = (ulong)System.Net.IPAddress.NetworkToHostOrder ((long)v);
		readPos += 8;
	}

	public void read (ref float v)
	{
		v = BitConverter.ToSingle (readBytes, readPos);
		readPos += 4;
	}

	public void read (ref double v)
	{
		v = BitConverter.ToDouble (readBytes, readPos);
		readPos += 8;
	}

	/// <summary>
	/// Reads the two-byte length prefix as a short, then decodes that many bytes as UTF-8 and moves
	/// past them.
	/// </summary>
	public void read (ref string str)
	{
		short s = 0;
		read (ref s);
		str = Encoding.UTF8.GetString (readBytes, readPos, s);
		readPos += s;
	}

	/// <summary>
	/// Copies length raw bytes with no prefix and advances the cursor by length.
	/// </summary>
	public byte[] readByteArray(int length)
	{
		byte[] arr = new byte[length];
		Array.Copy (readBytes, readPos, arr, 0, length);
		readPos += length;
		return arr;
	}
}


public class ActivityList {
	public uint type;
	public uint type_id;
	public uint priority;
	public string title = string.Empty;
}

public class AreaInfo {
	public uint game_id;
	public uint area_id;
	public uint area_flags;
	public string game_name = string.Empty;
	public string area_name = string.Empty;
	public string area_note = string.Empty;
}

public class ArenaRankInfo {
	public uint uin;
	public long score;
	public int rank;
	public int reward_flag;
	public string nick = string.Empty;
}

public class DiscountGift {
	public uint recharge_id;
	public uint price;
	public uint num;
	public uint addreward;
	public uint pos;
	public string reward = string.Empty;
}

public class FishData {
	public uint fishid;
}

public class FishHitData {
	public uint fishid;
	public uint score;
}

public class FriendInfo {
	public int f_type;
	public uint f_uin;
	public int today_gift;
	public string f_name = string.Empty;
	public string f_icon = string.Empty;
}

public class GameUserData {
	public uint uin;
	public uint seatid;
	public uint bullet;
	public byte gunid;
	public uint score;
	public string name = string.Empty;
}

public class GiftShopInfo {
	public uint itemTypeid;
	public uint itemClass;
	public uint type;
	public uint itemLabel;
	public uint currency;
	public uint price;
	public uint discount;
	public uint rewardCoin;
	public uint reverse1;
	public string itemName = string.Empty;
	public string pos = string.Empty;
	public string term = string.Empty;
	public string pngUrl = string.Empty;
	public string reverse2 = string.Empty;
}

public class MailInfo {
	public uint mail_id;
	public uint sender_id;
	public uint recv_id;
	public int mail_type;
	public uint is_read;
	public string sender_name = string.Empty;
	public string title = string.Empty;
	public string content = string.Empty;
	public string send_time = string.Empty;
}

public class NewMailInfo {
	public uint mail_id;
	public int mail_type;
	public string sender_name = string.Empty;
	public string title = string.Empty;
	public string send_time = string.Empty;
}

public class NewRankInfo {
	public uint uin;
	public long score;
	public int rank;
	public string nick = string.Empty;
}

public class NewRankInfoVip {
	public uint uin;
	public long score;
	public int rank;
	public uint vip;
	public string nick = string.Empty;
}

public class NoticeData {
	public uint level;
	public string title = string.Empty;
	public string note = string.Empty;
	public string time = string.Empty;
}

public class OperateActivityData {
	public uint acti_id;
	public uint data_id;
	public uint type;
	public uint status;
	public uint reward_id;
	public string note = string.Empty;
	public string complete_value = string.Empty;
	public string target_value = string.Empty;
}

public class OperateActivityTitle {
	public uint acti_id;
	public uint begin_time;
	public uint end_time;
	public string title = string.Empty;
}

public class OrderBroadcastInfo {
	public uint itemId;
	public string nick = string.Empty;
	public string time = string.Empty;
}

public class OrderInfo {
	public uint order_id;
	public string item_name = string.Empty;
	public string order_time = string.Empty;
	public string status = string.Empty;
}

public class PkgInfo {
	public uint item_id;
	public uint item_typeid;
	public uint num;
}

public class PkgVersionList {
	public uint version;
	public uint vertype;
	public uint fsize;
	public string fname = string.Empty;
	public string fmd5 = string.Empty;
	public string furl = string.Empty;
}

public class RankInfo {
	public uint uin;
	public uint rank;
	public uint score;
	public string nick = string.Empty;
	public string begin_time = string.Empty;
}

public class RechargeInfo {
	public uint recharge_id;
	public uint buy_num;
	public uint limit_num;
	public uint buy_flag;
}

public class RewardInfo {
	public uint itemType;
	public uint itemId;
	public uint quantity;
	public uint extra;
}

public class RoomListData {
	public uint room_id;
	public byte room_flag;
	public uint online_numbers;
	public uint mincoin;
	public uint chage_count;
	public uint maxchage_count;
	public uint openflag;
	public uint lefttime;
	public uint staytime;
	public uint cur_cost;
	public uint cur_score;
	public uint user_score;
	public uint user_ranking;
	public string room_name = string.Empty;
	public string gunlist = string.Empty;
	public string endtime = string.Empty;
	public string nexttime = string.Empty;
}

public class ShopInfo {
	public uint item_typeid;
	public uint type;
	public uint item_label;
	public uint currency;
	public uint price;
	public uint discount;
	public uint reward_coin;
	public string pos = string.Empty;
	public string term = string.Empty;
	public string describe = string.Empty;
	public string percentage = string.Empty;
}

public class SwitchData {
	public uint id;
	public uint flag;
}

public class TaskInfo {
	public uint task_id;
	public uint status;
	public uint remaining_time;
	public string complete_value = string.Empty;
}

public class UserSyncInfo {
	public uint uin;
	public uint clientIp;
	public uint sessionId;
	public uint proxyId;
	public long create_time;
}

public class VipRewardInfo {
	public uint vip_level;
	public uint status;
}

public class broadcastInfo {
	public uint type;
	public string data = string.Empty;
}

public class MsgHead{

	public uint data_len = 0;
	public uint protocol_id = 0;
	/// <summary>
	/// Written into the header as it stands. packTail then overwrites it with the checksum of the
	/// packed bytes, and getHeader replaces it with the received value.
	/// </summary>
	public ulong check_data = 84787443331725349UL;

	public MsgHead(){
	}

	/// <summary>
	/// A plain MsgHead carries only the header; subclasses override packData and getData with
	/// matching field order.
	/// </summary>
	public virtual void packData(ByteArray ba){
		packHeader (ba);
		packTail (ba);
	}
	public virtual void getData(ByteArray ba){
		getHeader (ba);
	}

	protected void packHeader(ByteArray ba){
		ba.write (data_len);
		ba.write (protocol_id);
		ba.write (check_data);
	}
	/// <summary>
	/// Runs after all fields are written. The length is patched first so the checksum covers it.
	/// The CRC64 is then computed over the whole buffer, including the check_data slot's earlier
	/// value, and written at offset 8.
	/// </summary>
	protected void packTail(ByteArray ba){
		data_len = (uint)ba.size;
		ba.update (data_len, 0);
		check_data = Crc64.CRC64.Compute(ba.getBytes ());
		ba.update (check_data, 8);
	}
	protected void getHeader(ByteArray ba){
		ba.read (ref data_len);
		ba.read (ref protocol_id);
		ba.read (ref check_data);
	}
}

/// <summary>
/// Sends uin then task_id after the header, giving a 24-byte message with a data_len of 24.
/// </summary>
public class AcceptTaskRequest : MsgHead {
	public uint uin;
	public uint task_id;
	
	public AcceptTaskRequest()
	{
		protocol_id = 10058;
	}
	
	public AcceptTaskRequest(byte[] buf)
	{
		ByteArray ba = new ByteArray(buf);
		getData(ba);
	}
	
	public override void packData (ByteArray ba)
	{
		packHeader(ba);
		ba.write(uin);
		ba.write(task_id);
		packTail (ba);
	}
	
	public override void getData (ByteArray ba)
	{
		getHeader(ba);
		ba.read (ref uin);
		ba.read (ref task_id);
	}
}


}
