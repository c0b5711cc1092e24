/*
 * Defines the message bodies of a binary protocol for scenes, chat, mail, shop, shooting, talent
 * contests, tickets, account updates and update lists. Each class extends MsgHead, keeps its
 * payload in public fields and is built in one of two ways. The default constructor prepares an
 * instance for sending, and packData writes header, fields and tail into a ByteArray. The Byte[]
 * constructor decodes at once through getData, which reads the header and then the fields. Lists
 * go on the wire as a uint count followed by each element's fields. Where a request and a response
 * share a name stem, the response protocol_id is the request id plus 100000, for example 10009 and
 * 110009.
 */
using System;
using System.Collections.Generic;
namespace FishStructs
{
	 /// <summary>
	 /// Scene snapshot: a scene id, a usetime value and a list of fish. Only each entry's fishid is
	 /// written and read, so FishData members other than fishid do not survive a round trip through
	 /// this message.
	 /// </summary>
	 public class SceneRespone : MsgHead
	{
	public uint sceneid;
	public uint usetime;
	public List<FishData> fishdata = new List<FishData>();
	public SceneRespone() 
		{
			// Only the default constructor assigns protocol_id. The Byte[] constructor below does
			// not assign it itself.
			protocol_id = 110004;
		}

		/// <summary>
		/// Decodes from offset 0 of buf. The fishdata field initializer has already produced an
		/// empty list before getData runs, so after construction the list holds exactly the decoded
		/// entries.
		/// </summary>
		public  SceneRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 /// <summary>
		 /// The sequence of writes here is the wire format. getData must read the same fields in
		 /// the same order, or every later field is taken from the wrong bytes.
		 /// </summary>
		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(sceneid);
				ba.write(usetime);
				// The count goes before the entries so the reader knows how many fishid values
				// follow. With three fish, the body after usetime is 3, id, id, id.
				uint fishdata_size = (uint)fishdata.Count;
			ba.write(fishdata_size);
			foreach(FishData i in fishdata)
			{
				ba.write(i.fishid);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref sceneid);
			ba.read(ref usetime);
			// Starts at zero so that a count of zero reads no entries and leaves the list as it
			// was.
			uint fishdata_size = 0;
			ba.read(ref fishdata_size);
			for(uint i = 0;i<fishdata_size;i++)
			{
				FishData t = new FishData();
			ba.read(ref t.fishid);
				// Appends rather than replaces. Calling getData a second time on the same instance
				// adds the new fish after the old ones.
				fishdata.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// Fixed-size body of three uint fields, sceneid, usetime and state, written and read in that
	 /// order with no list.
	 /// </summary>
	 public class SceneStateRespone : MsgHead
	{
	public uint sceneid;
	public uint usetime;
	public uint state;
	public SceneStateRespone() 
		{
			protocol_id = 110010;
		}

		public  SceneStateRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(sceneid);
				ba.write(usetime);
				ba.write(state);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref sceneid);
			ba.read(ref usetime);
			ba.read(ref state);
		}
	
	}

	 /// <summary>
	 /// Mail list reply: a uint count, then nine fields per MailInfo in a fixed order.
	 /// </summary>
	 public class SendMailRespone : MsgHead
	{
	public List<MailInfo> mail_list = new List<MailInfo>();
	public SendMailRespone() 
		{
			protocol_id = 110074;
		}

		public  SendMailRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// A field added to MailInfo has to be written here and read in getData at the same
				// position. Otherwise every mail after the first is read out of step.
				uint mail_list_size = (uint)mail_list.Count;
			ba.write(mail_list_size);
			foreach(MailInfo i in mail_list)
			{
				ba.write(i.mail_id);
				ba.write(i.sender_id);
				ba.write(i.recv_id);
				ba.write(i.sender_name);
				ba.write(i.title);
				ba.write(i.content);
				ba.write(i.mail_type);
				ba.write(i.is_read);
				ba.write(i.send_time);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint mail_list_size = 0;
			ba.read(ref mail_list_size);
			for(uint i = 0;i<mail_list_size;i++)
			{
				// A new MailInfo per entry, so list elements never share one object.
				MailInfo t = new MailInfo();
			ba.read(ref t.mail_id);
			ba.read(ref t.sender_id);
			ba.read(ref t.recv_id);
			ba.read(ref t.sender_name);
			ba.read(ref t.title);
			ba.read(ref t.content);
			ba.read(ref t.mail_type);
			ba.read(ref t.is_read);
			ba.read(ref t.send_time);
				mail_list.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// Three strings: sender name, receiver name and text, in that order. They start as
	 /// String.Empty, so an instance whose strings are never assigned packs empty strings rather
	 /// than nulls.
	 /// </summary>
	 public class SendMsgRequest : MsgHead
	{
	public string send_name = String.Empty;
	public string recv_name = String.Empty;
	public string data = String.Empty;
	public SendMsgRequest() 
		{
			// Its reply, SendMsgRespone, uses 110017.
			protocol_id = 10017;
		}

		public  SendMsgRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(send_name);
				ba.write(recv_name);
				ba.write(data);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref send_name);
			ba.read(ref recv_name);
			ba.read(ref data);
		}
	
	}

	 /// <summary>
	 /// The whole body is one uint flag.
	 /// </summary>
	 public class SendMsgRespone : MsgHead
	{
	public uint flag;
	public SendMsgRespone() 
		{
			protocol_id = 110017;
		}

		public  SendMsgRespone(Byte[] buf)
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
			getHeader(ba);
			ba.read(ref flag);
		}
	
	}

	 /// <summary>
	 /// Body is a name string followed by a data string. Swapping the two writes would swap them on
	 /// the receiving side as well.
	 /// </summary>
	 public class SendMsgToClientRespone : MsgHead
	{
	public string name = String.Empty;
	public string data = String.Empty;
	public SendMsgToClientRespone() 
		{
			protocol_id = 110022;
		}

		public  SendMsgToClientRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(name);
				ba.write(data);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref name);
			ba.read(ref data);
		}
	
	}

	 /// <summary>
	 /// uin precedes the text on the wire. The matching reply is SendPublicMsgRespone, 110023.
	 /// </summary>
	 public class SendPublicMsgRequest : MsgHead
	{
	public uint uin;
	public string data = String.Empty;
	public SendPublicMsgRequest() 
		{
			protocol_id = 10023;
		}

		public  SendPublicMsgRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(uin);
				ba.write(data);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref data);
		}
	
	}

	 /// <summary>
	 /// Same single-flag body as SendMsgRespone. Only protocol_id tells the two apart.
	 /// </summary>
	 public class SendPublicMsgRespone : MsgHead
	{
	public uint flag;
	public SendPublicMsgRespone() 
		{
			protocol_id = 110023;
		}

		public  SendPublicMsgRespone(Byte[] buf)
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
			getHeader(ba);
			ba.read(ref flag);
		}
	
	}

	 /// <summary>
	 /// Body is only the uin. The reply, SevenGiftRespone, returns day and flag.
	 /// </summary>
	 public class SevenGiftRequest : MsgHead
	{
	public uint uin;
	public SevenGiftRequest() 
		{
			protocol_id = 10012;
		}

		public  SevenGiftRequest(Byte[] buf)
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

	 public class SevenGiftRespone : MsgHead
	{
	public uint day;
	public uint flag;
	/// <summary>
	/// Reply body is day then flag, both uint.
	/// </summary>
	public SevenGiftRespone() 
		{
			protocol_id = 110012;
		}

		public  SevenGiftRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(day);
				ba.write(flag);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref day);
			ba.read(ref flag);
		}
	
	}

	 /// <summary>
	 /// uin and order are uint while x, y and is_robot are int. The ByteArray overload is chosen by
	 /// each field's declared type, so changing a field's type changes how it is encoded, and the
	 /// peer has to match.
	 /// </summary>
	 public class ShootRequest : MsgHead
	{
	public uint uin;
	public uint order;
	public int x;
	public int y;
	public int is_robot;
	public ShootRequest() 
		{
			protocol_id = 10009;
		}

		public  ShootRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(uin);
				ba.write(order);
				ba.write(x);
				ba.write(y);
				ba.write(is_robot);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref order);
			ba.read(ref x);
			ba.read(ref y);
			ba.read(ref is_robot);
		}
	
	}

	 /// <summary>
	 /// Same five-field layout and types as ShootRequest, with is_compute in the slot where the
	 /// request has is_robot.
	 /// </summary>
	 public class ShootRespone : MsgHead
	{
	public uint uin;
	public uint order;
	public int x;
	public int y;
	public int is_compute;
	public ShootRespone() 
		{
			protocol_id = 110009;
		}

		public  ShootRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(uin);
				ba.write(order);
				ba.write(x);
				ba.write(y);
				ba.write(is_compute);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref order);
			ba.read(ref x);
			ba.read(ref y);
			ba.read(ref is_compute);
		}
	
	}

	 /// <summary>
	 /// One uint flag under id 110031.
	 /// </summary>
	 public class ShootSelfRespone : MsgHead
	{
	public uint flag;
	public ShootSelfRespone() 
		{
			protocol_id = 110031;
		}

		public  ShootSelfRespone(Byte[] buf)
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
			getHeader(ba);
			ba.read(ref flag);
		}
	
	}

	 /// <summary>
	 /// Body is identical to ShopListRequest, a single uin. A receiver can tell the two apart only
	 /// by protocol_id, 10375 here and 10051 there.
	 /// </summary>
	 public class ShopListNewRequest : MsgHead
	{
	public uint uin;
	public ShopListNewRequest() 
		{
			protocol_id = 10375;
		}

		public  ShopListNewRequest(Byte[] buf)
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

	 /// <summary>
	 /// Request for the shop list answered by ShopListRespone, 110051.
	 /// </summary>
	 public class ShopListRequest : MsgHead
	{
	public uint uin;
	public ShopListRequest() 
		{
			protocol_id = 10051;
		}

		public  ShopListRequest(Byte[] buf)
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

	 /// <summary>
	 /// Shop list reply: a count, then eleven fields per ShopInfo, from item_typeid through
	 /// percentage.
	 /// </summary>
	 public class ShopListRespone : MsgHead
	{
	public List<ShopInfo> shop_list = new List<ShopInfo>();
	public ShopListRespone() 
		{
			protocol_id = 110051;
		}

		public  ShopListRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// An empty shop_list packs a zero count and nothing else between header and tail.
				uint shop_list_size = (uint)shop_list.Count;
			ba.write(shop_list_size);
			foreach(ShopInfo i in shop_list)
			{
				ba.write(i.item_typeid);
				ba.write(i.type);
				ba.write(i.pos);
				ba.write(i.item_label);
				ba.write(i.currency);
				ba.write(i.price);
				ba.write(i.discount);
				ba.write(i.reward_coin);
				ba.write(i.term);
				ba.write(i.describe);
				ba.write(i.percentage);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint shop_list_size = 0;
			ba.read(ref shop_list_size);
			for(uint i = 0;i<shop_list_size;i++)
			{
				// Fields are read into a fresh ShopInfo in the order packData writes them, then
				// appended.
				ShopInfo t = new ShopInfo();
			ba.read(ref t.item_typeid);
			ba.read(ref t.type);
			ba.read(ref t.pos);
			ba.read(ref t.item_label);
			ba.read(ref t.currency);
			ba.read(ref t.price);
			ba.read(ref t.discount);
			ba.read(ref t.reward_coin);
			ba.read(ref t.term);
			ba.read(ref t.describe);
			ba.read(ref t.percentage);
				shop_list.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// One note string under id 110045.
	 /// </summary>
	 public class StopServerNotice : MsgHead
	{
	public string note = String.Empty;
	public StopServerNotice() 
		{
			protocol_id = 110045;
		}

		public  StopServerNotice(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(note);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref note);
		}
	
	}

	 /// <summary>
	 /// Identifies a player, room and table. It is answered by SyncSceneRespone, 110334.
	 /// </summary>
	 public class SyncSceneRequest : MsgHead
	{
	public uint uin;
	public uint roomId;
	public uint tableId;
	public SyncSceneRequest() 
		{
			protocol_id = 10334;
		}

		public  SyncSceneRequest(Byte[] buf)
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
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref roomId);
			ba.read(ref tableId);
		}
	
	}

	 /// <summary>
	 /// Same shape as SceneRespone with roomId and a signed status placed ahead of usetime. Fish
	 /// entries again carry only fishid.
	 /// </summary>
	 public class SyncSceneRespone : MsgHead
	{
	public uint roomId;
	public uint sceneId;
	public int status;
	public uint usetime;
	public List<FishData> fishdata = new List<FishData>();
	public SyncSceneRespone() 
		{
			protocol_id = 110334;
		}

		public  SyncSceneRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(roomId);
				ba.write(sceneId);
				// status is int rather than uint, so the signed write overload is used here and
				// the signed read overload in getData.
				ba.write(status);
				ba.write(usetime);
				uint fishdata_size = (uint)fishdata.Count;
			ba.write(fishdata_size);
			foreach(FishData i in fishdata)
			{
				ba.write(i.fishid);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref roomId);
			ba.read(ref sceneId);
			ba.read(ref status);
			ba.read(ref usetime);
			// Zero-initialised so that a count of zero leaves fishdata untouched.
			uint fishdata_size = 0;
			ba.read(ref fishdata_size);
			for(uint i = 0;i<fishdata_size;i++)
			{
				FishData t = new FishData();
			ba.read(ref t.fishid);
				fishdata.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// uint type followed by a data string.
	 /// </summary>
	 public class SystemBroadcastRespone : MsgHead
	{
	public uint type;
	public string data = String.Empty;
	public SystemBroadcastRespone() 
		{
			protocol_id = 110029;
		}

		public  SystemBroadcastRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(type);
				ba.write(data);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref type);
			ba.read(ref data);
		}
	
	}

	 /// <summary>
	 /// uin then roomId. The reply is TalentLookRespone.
	 /// </summary>
	 public class TalentLookRequest : MsgHead
	{
	public uint uin;
	public uint roomId;
	public TalentLookRequest() 
		{
			protocol_id = 10320;
		}

		public  TalentLookRequest(Byte[] buf)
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

	 /// <summary>
	 /// Nine scalar fields that mix int and uint. The wire order is scheduleId, roomId, uin, flag,
	 /// time, curNum, maxNum, costType, costNum, and both methods follow it.
	 /// </summary>
	 public class TalentLookRespone : MsgHead
	{
	public int scheduleId;
	public uint roomId;
	public uint uin;
	public int flag;
	public uint time;
	public int curNum;
	public int maxNum;
	public int costType;
	public uint costNum;
	public TalentLookRespone() 
		{
			protocol_id = 110320;
		}

		public  TalentLookRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 /// <summary>
		 /// Each write picks the int or uint overload from the field type. Changing for example
		 /// curNum to uint would change its encoding on this side only.
		 /// </summary>
		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(scheduleId);
				ba.write(roomId);
				ba.write(uin);
				ba.write(flag);
				ba.write(time);
				ba.write(curNum);
				ba.write(maxNum);
				ba.write(costType);
				ba.write(costNum);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref flag);
			ba.read(ref time);
			ba.read(ref curNum);
			ba.read(ref maxNum);
			ba.read(ref costType);
			ba.read(ref costNum);
		}
	
	}

	 /// <summary>
	 /// scheduleId, roomId and uin: the same leading triple that TalentSignup and TalentRankStatus
	 /// use.
	 /// </summary>
	 public class TalentRankRequest : MsgHead
	{
	public int scheduleId;
	public uint roomId;
	public uint uin;
	public TalentRankRequest() 
		{
			protocol_id = 10322;
		}

		public  TalentRankRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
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

	 /// <summary>
	 /// Rank reply whose own uin is written after the list, not before it.
	 /// </summary>
	 public class TalentRankRespone : MsgHead
	{
	public uint uin;
	public List<NewRankInfoVip> rankList = new List<NewRankInfoVip>();
	public TalentRankRespone() 
		{
			protocol_id = 110322;
		}

		public  TalentRankRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// The list count and entries come first. For two entries the body is 2, the two
				// entries' five fields each, then uin.
				uint rankList_size = (uint)rankList.Count;
			ba.write(rankList_size);
			foreach(NewRankInfoVip i in rankList)
			{
				ba.write(i.uin);
				ba.write(i.nick);
				ba.write(i.score);
				ba.write(i.rank);
				ba.write(i.vip);
			}
				// Placed after the entries, so a reader has to consume the whole list before it
				// reaches this field.
				ba.write(uin);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint rankList_size = 0;
			ba.read(ref rankList_size);
			for(uint i = 0;i<rankList_size;i++)
			{
				NewRankInfoVip t = new NewRankInfoVip();
			ba.read(ref t.uin);
			ba.read(ref t.nick);
			ba.read(ref t.score);
			ba.read(ref t.rank);
			ba.read(ref t.vip);
				rankList.Add(t);
			}
			// Mirrors packData: uin is read only once all rankList entries have been consumed.
			ba.read(ref uin);
		}
	
	}

	 /// <summary>
	 /// Carries result and time after the scheduleId, roomId and uin triple shared with the other
	 /// talent messages.
	 /// </summary>
	 public class TalentRankStatus : MsgHead
	{
	public int scheduleId;
	public uint roomId;
	public uint uin;
	public int result;
	public uint time;
	public TalentRankStatus() 
		{
			protocol_id = 110323;
		}

		public  TalentRankStatus(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(scheduleId);
				ba.write(roomId);
				ba.write(uin);
				ba.write(result);
				ba.write(time);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref result);
			ba.read(ref time);
		}
	
	}

	 /// <summary>
	 /// The nick string is the last field, after the three numeric ids.
	 /// </summary>
	 public class TalentSignupRequest : MsgHead
	{
	public int scheduleId;
	public uint roomId;
	public uint uin;
	public string nick = String.Empty;
	public TalentSignupRequest() 
		{
			protocol_id = 10321;
		}

		public  TalentSignupRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(scheduleId);
				ba.write(roomId);
				ba.write(uin);
				ba.write(nick);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref scheduleId);
			ba.read(ref roomId);
			ba.read(ref uin);
			ba.read(ref nick);
		}
	
	}

	 /// <summary>
	 /// Echoes scheduleId, roomId and uin and adds a signed result.
	 /// </summary>
	 public class TalentSignupRespone : MsgHead
	{
	public int scheduleId;
	public uint roomId;
	public uint uin;
	public int result;
	public TalentSignupRespone() 
		{
			protocol_id = 110321;
		}

		public  TalentSignupRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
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
			ba.read(ref result);
		}
	
	}

	 /// <summary>
	 /// Task list reply: a count, then task_id, status, complete_value and remaining_time per
	 /// TaskInfo.
	 /// </summary>
	 public class TaskInfoRespone : MsgHead
	{
	public List<TaskInfo> task_list = new List<TaskInfo>();
	public TaskInfoRespone() 
		{
			protocol_id = 110062;
		}

		public  TaskInfoRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				uint task_list_size = (uint)task_list.Count;
			ba.write(task_list_size);
			foreach(TaskInfo i in task_list)
			{
				ba.write(i.task_id);
				ba.write(i.status);
				ba.write(i.complete_value);
				ba.write(i.remaining_time);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint task_list_size = 0;
			ba.read(ref task_list_size);
			// The loop runs exactly task_list_size times with no limit of its own, so the length
			// of the list depends entirely on the count read from the buffer.
			for(uint i = 0;i<task_list_size;i++)
			{
				TaskInfo t = new TaskInfo();
			ba.read(ref t.task_id);
			ba.read(ref t.status);
			ba.read(ref t.complete_value);
			ba.read(ref t.remaining_time);
				task_list.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// num is a signed int, unlike uin and item_typeid.
	 /// </summary>
	 public class TicketExchangeRequest : MsgHead
	{
	public uint uin;
	public uint item_typeid;
	public int num;
	public TicketExchangeRequest() 
		{
			protocol_id = 10303;
		}

		public  TicketExchangeRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(uin);
				ba.write(item_typeid);
				ba.write(num);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref item_typeid);
			ba.read(ref num);
		}
	
	}

	 /// <summary>
	 /// Reply body is only item_typeid.
	 /// </summary>
	 public class TicketExchangeRespone : MsgHead
	{
	public uint item_typeid;
	public TicketExchangeRespone() 
		{
			protocol_id = 110303;
		}

		public  TicketExchangeRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(item_typeid);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref item_typeid);
		}
	
	}

	 /// <summary>
	 /// Body is the requesting uin. It is answered by TicketRankRespone, 110082.
	 /// </summary>
	 public class TicketRankRequest : MsgHead
	{
	public uint uin;
	public TicketRankRequest() 
		{
			protocol_id = 10082;
		}

		public  TicketRankRequest(Byte[] buf)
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

	 /// <summary>
	 /// Ticket ranking reply: a list of RankInfo entries followed by a single rank value.
	 /// </summary>
	 public class TicketRankRespone : MsgHead
	{
	public uint rank;
	public List<RankInfo> rank_list = new List<RankInfo>();
	public TicketRankRespone() 
		{
			protocol_id = 110082;
		}

		public  TicketRankRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				uint rank_list_size = (uint)rank_list.Count;
			ba.write(rank_list_size);
			foreach(RankInfo i in rank_list)
			{
				ba.write(i.uin);
				ba.write(i.rank);
				ba.write(i.nick);
				ba.write(i.score);
				ba.write(i.begin_time);
			}
				// rank is written after the list, so getData reads it last.
				ba.write(rank);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint rank_list_size = 0;
			ba.read(ref rank_list_size);
			for(uint i = 0;i<rank_list_size;i++)
			{
				RankInfo t = new RankInfo();
			ba.read(ref t.uin);
			ba.read(ref t.rank);
			ba.read(ref t.nick);
			ba.read(ref t.score);
			ba.read(ref t.begin_time);
				rank_list.Add(t);
			}
			ba.read(ref rank);
		}
	
	}

	 /// <summary>
	 /// Unlike the other messages here, the default constructor assigns no protocol_id. The value
	 /// packed into the header is whatever MsgHead holds unless a caller sets it.
	 /// </summary>
	 public class UnificationRespone : MsgHead
	{
	public uint flag;
	public UnificationRespone() 
		{
		}

		public  UnificationRespone(Byte[] buf)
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
			getHeader(ba);
			ba.read(ref flag);
		}
	
	}

	 /// <summary>
	 /// uin, type, then two strings, data and value, in that order.
	 /// </summary>
	 public class UpdateAcctInfoRequest : MsgHead
	{
	public uint uin;
	public uint type;
	public string data = String.Empty;
	public string value = String.Empty;
	public UpdateAcctInfoRequest() 
		{
			protocol_id = 10020;
		}

		public  UpdateAcctInfoRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(uin);
				ba.write(type);
				ba.write(data);
				ba.write(value);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref type);
			ba.read(ref data);
			ba.read(ref value);
		}
	
	}

	 /// <summary>
	 /// Reply to UpdateAcctInfoRequest carrying a result flag and the type it refers to.
	 /// </summary>
	 public class UpdateAcctInfoRespone : MsgHead
	{
	/// <summary>
	/// Values of flag.
	/// </summary>
	public enum EResult
	{
		/// <summary>
		/// Later members have no explicit values and count up from 0, so eResult_SameNickName is 1,
		/// eResult_Haved is 8 and eResult_TooCantNickName is 10. flag is uint, so comparing it
		/// needs a cast such as (EResult)flag.
		/// </summary>
		eResult_Success = 0,
		eResult_SameNickName,
		eResult_NoDiamond,
		eResult_Oauth,
		eResult_DataType,
		eResult_NotFormat,
		eResult_NotInCons,
		eResult_InCons,
		eResult_Haved,
		eResult_InconName,
		eResult_TooCantNickName,
	}
	public uint flag;
	public uint type;
	public UpdateAcctInfoRespone() 
		{
			protocol_id = 110020;
		}

		public  UpdateAcctInfoRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// flag is written before type, and getData reads them in the same order.
				ba.write(flag);
				ba.write(type);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref flag);
			ba.read(ref type);
		}
	
	}

	 /// <summary>
	 /// version, source, then channel string.
	 /// </summary>
	 public class UpdateListRequest : MsgHead
	{
	public uint version;
	public uint source;
	public string channel = String.Empty;
	public UpdateListRequest() 
		{
			protocol_id = 10101;
		}

		public  UpdateListRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(version);
				ba.write(source);
				ba.write(channel);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref version);
			ba.read(ref source);
			ba.read(ref channel);
		}
	
	}

	 /// <summary>
	 /// Package list reply: six fields per PkgVersionList, version, vertype, fsize, fname, fmd5 and
	 /// furl.
	 /// </summary>
	 public class UpdateListResponse : MsgHead
	{
	public List<PkgVersionList> pkg_list = new List<PkgVersionList>();
	public UpdateListResponse() 
		{
			protocol_id = 110101;
		}

		public  UpdateListResponse(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				uint pkg_list_size = (uint)pkg_list.Count;
			ba.write(pkg_list_size);
			foreach(PkgVersionList i in pkg_list)
			{
				ba.write(i.version);
				ba.write(i.vertype);
				ba.write(i.fsize);
				ba.write(i.fname);
				ba.write(i.fmd5);
				ba.write(i.furl);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint pkg_list_size = 0;
			ba.read(ref pkg_list_size);
			// Each pass adds one PkgVersionList to pkg_list, which already holds any entries from
			// earlier getData calls.
			for(uint i = 0;i<pkg_list_size;i++)
			{
				PkgVersionList t = new PkgVersionList();
			ba.read(ref t.version);
			ba.read(ref t.vertype);
			ba.read(ref t.fsize);
			ba.read(ref t.fname);
			ba.read(ref t.fmd5);
			ba.read(ref t.furl);
				pkg_list.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// version then channel.
	 /// </summary>
	 public class UpdateSvrNoticeRequest : MsgHead
	{
	public uint version;
	public string channel = String.Empty;
	public UpdateSvrNoticeRequest() 
		{
			protocol_id = 10105;
		}

		public  UpdateSvrNoticeRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				ba.write(version);
				ba.write(channel);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref version);
			ba.read(ref channel);
		}
	
	}

	 /// <summary>
	 /// Notice list reply: level, title, note and time per NoticeData.
	 /// </summary>
	 public class UpdateSvrNoticeRespone : MsgHead
	{
	public List<NoticeData> data = new List<NoticeData>();
	public UpdateSvrNoticeRespone() 
		{
			protocol_id = 110105;
		}

		public  UpdateSvrNoticeRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// The count written is the list's size at packing time. An empty list yields a
				// count of 0 and no entries.
				uint data_size = (uint)data.Count;
			ba.write(data_size);
			foreach(NoticeData i in data)
			{
				ba.write(i.level);
				ba.write(i.title);
				ba.write(i.note);
				ba.write(i.time);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint data_size = 0;
			ba.read(ref data_size);
			for(uint i = 0;i<data_size;i++)
			{
				NoticeData t = new NoticeData();
			ba.read(ref t.level);
			ba.read(ref t.title);
			ba.read(ref t.note);
			ba.read(ref t.time);
				data.Add(t);
			}
		}
	
	}

	 /// <summary>
	 /// The fields are declared as source, version, channel, but the wire order is source, channel,
	 /// version.
	 /// </summary>
	 public class UpdateSvrSwitchRequest : MsgHead
	{
	public uint source;
	public uint version;
	public string channel = String.Empty;
	public UpdateSvrSwitchRequest() 
		{
			protocol_id = 10106;
		}

		public  UpdateSvrSwitchRequest(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				// channel sits between source and version on the wire. getData reads in this same
				// order, and a peer has to match it rather than the declaration order.
				ba.write(source);
				ba.write(channel);
				ba.write(version);
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref source);
			ba.read(ref channel);
			ba.read(ref version);
		}
	
	}

	 /// <summary>
	 /// Switch list reply: an id and a flag per SwitchData.
	 /// </summary>
	 public class UpdateSvrSwitchRespone : MsgHead
	{
	public List<SwitchData> data = new List<SwitchData>();
	public UpdateSvrSwitchRespone() 
		{
			protocol_id = 110106;
		}

		public  UpdateSvrSwitchRespone(Byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		 public override void packData(ByteArray ba)
		{
			 packHeader(ba);
				uint data_size = (uint)data.Count;
			ba.write(data_size);
			foreach(SwitchData i in data)
			{
				ba.write(i.id);
				ba.write(i.flag);
			}
			packTail(ba);
		}

		 public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint data_size = 0;
			ba.read(ref data_size);
			for(uint i = 0;i<data_size;i++)
			{
				// A fresh SwitchData per entry, filled with id then flag and appended to data.
				SwitchData t = new SwitchData();
			ba.read(ref t.id);
			ba.read(ref t.flag);
				data.Add(t);
			}
		}
	
	}

}
