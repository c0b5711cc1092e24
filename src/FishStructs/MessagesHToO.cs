/*
 * Message classes that turn typed fields into a byte stream and back, each deriving from MsgHead
 * and carrying its own protocol_id. The parameterless constructor prepares an outgoing message by
 * setting protocol_id. The byte[] constructor wraps the buffer in a ByteArray at offset 0 and
 * calls getData to fill the fields. packData writes the header, then every field in a fixed order,
 * then the tail, and getData reads the header and the same fields in the same order. Where a
 * response pairs with a request here, its protocol_id is the request's id plus 100000, as with
 * 10002 and 110002.
 */
namespace FishStructs
{
	/// <summary>
	/// Carries a uin, a score, a gunid and a variable-length list of FishHitData entries, each
	/// entry sent as fishid then score.
	/// </summary>
	public class HitFishRespone : MsgHead
	{
		public uint uin;
		public uint score;
		public uint gunid;
		/// <summary>
		/// Starts as an empty list, so packData can take Count on a fresh instance and getData has
		/// a list to append to.
		/// </summary>
		public System.Collections.Generic.List<FishHitData> fishdata = new System.Collections.Generic.List<FishHitData>();
		
		public HitFishRespone()
		{			
			// Only the parameterless constructor assigns protocol_id; the byte[] constructor below
			// does not set it itself.
			protocol_id = 110005u;
		}
		
		public HitFishRespone (byte[] buf)
		{
			// Decoding starts at offset 0, so the buffer must begin with this message's header,
			// because getData reads the header before any field.
			ByteArray ba = new ByteArray(buf,0);
			// getData is an override called from the constructor; it reads every field in wire
			// order and appends list entries.
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			// The header goes first because getData reads it first; writing anything before it
			// would shift every later read.
			packHeader(ba);
			
			ba.write(uin);
			ba.write(score);
			ba.write(gunid);
			// Count is cast to uint and written ahead of the entries so the reader knows how many
			// fishid/score pairs follow. For an empty list only the count 0 is written.
			uint count = (uint)fishdata.Count;
			ba.write(count);
			foreach (FishHitData item in fishdata)
			{
				// Each entry is written as fishid then score with no per-entry length or tag, so
				// this order must match the read loop exactly.
				ba.write(item.fishid);
				ba.write(item.score);
			}

			// The tail is written only after the whole body, including the last list entry.
			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref uin);
			ba.read(ref score);
			ba.read(ref gunid);
			// Starts at 0; a count of 0 read from the stream leaves the loop unrun and the list
			// unchanged.
			uint count = 0;
			ba.read(ref count);
			// Reads exactly count entries. For example, a count of 3 consumes three fishid/score
			// pairs, and any later read would begin after the third score.
			for (uint i = 0; i < count; i++ )
			{
				// A new FishHitData per iteration keeps each list element separate from the
				// others.
				FishHitData st_fishdata= new FishHitData();
				ba.read(ref st_fishdata.fishid);
				ba.read(ref st_fishdata.score);
				// Entries are appended, not replaced, so calling getData twice on one instance
				// leaves both batches in the list, the second after the first.
				fishdata.Add(st_fishdata);
			}

		}

	}
	/// <summary>
	/// Body on the wire is uin, amount, channel, deviceid, then source, in that order.
	/// </summary>
	public class IPayOrderRequest : MsgHead
	{
		public uint uin;
		public uint amount;
		/// <summary>
		/// String fields start as string.Empty, so packData on a freshly built instance passes
		/// empty strings rather than null to ba.write.
		/// </summary>
		public string channel = string.Empty;		
		public string deviceid = string.Empty;
		public uint source;
		
		public IPayOrderRequest()
		{			
			protocol_id = 11040u;
		}
		
		public IPayOrderRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(uin);
			ba.write(amount);
			// The two strings sit between numeric fields, so where source begins in the stream
			// depends on how ByteArray encodes each string's length.
			ba.write(channel);
			ba.write(deviceid);
			ba.write(source);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			// The reads mirror packData one for one; adding or moving a field in one method
			// without the other misaligns everything after it.
			ba.read(ref uin);
			ba.read(ref amount);
			ba.read(ref channel);
			ba.read(ref deviceid);
			ba.read(ref source);

		}

	}
	/// <summary>
	/// Paired by id with IPayOrderRequest (11040 plus 100000); the body is a signed result followed
	/// by the transid string.
	/// </summary>
	public class IPayOrderRespone : MsgHead
	{
		/// <summary>
		/// Declared int, so ba.write and ba.read pick their int overloads for it; changing the type
		/// changes which overload encodes the value.
		/// </summary>
		public int result;
		public string transid = string.Empty;
		
		public IPayOrderRespone()
		{			
			protocol_id = 111040u;
		}
		
		public IPayOrderRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(result);
			ba.write(transid);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref result);
			ba.read(ref transid);

		}

	}
	/// <summary>
	/// Body is two strings, transdata then sign, with no numeric fields; both methods keep that
	/// order.
	/// </summary>
	public class IPayResultRequest : MsgHead
	{
		public string transdata = string.Empty;
		public string sign = string.Empty;
		
		public IPayResultRequest()
		{			
			protocol_id = 11041u;
		}
		
		public IPayResultRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(transdata);
			ba.write(sign);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref transdata);
			ba.read(ref sign);

		}

	}
	/// <summary>
	/// Body is a single signed result between header and tail.
	/// </summary>
	public class IPayResultRespone : MsgHead
	{
		public int result;
		
		public IPayResultRespone()
		{			
			protocol_id = 111041u;
		}
		
		public IPayResultRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
			getHeader(ba);
			
			ba.read(ref result);

		}

	}
	/// <summary>
	/// Body is uin, room_id, then is_robot; is_robot is declared int while the other two are uint.
	/// </summary>
	public class IntoGameRequest : MsgHead
	{
		public uint uin;
		public uint room_id;
		public int is_robot;
		
		public IntoGameRequest()
		{			
			protocol_id = 10002u;
		}
		
		public IntoGameRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(uin);
			ba.write(room_id);
			ba.write(is_robot);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref uin);
			ba.read(ref room_id);
			ba.read(ref is_robot);

		}

	}
	/// <summary>
	/// Paired by id with IntoGameRequest; a counted list of GameUserData sits between room_id and
	/// the trailing maxscore and lefttime.
	/// </summary>
	public class IntoGameRespone : MsgHead
	{
		/// <summary>
		/// Declared short, so it is encoded through the short overloads, and its read must also
		/// target a short to keep later fields aligned.
		/// </summary>
		public short intoroom_flag;
		public uint room_id;
		public System.Collections.Generic.List<GameUserData> userdata = new System.Collections.Generic.List<GameUserData>();
		public uint maxscore;
		public uint lefttime;
		
		public IntoGameRespone()
		{			
			protocol_id = 110002u;
		}
		
		public IntoGameRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(intoroom_flag);
			ba.write(room_id);
			// The user count goes after room_id. maxscore and lefttime follow the last entry, so
			// their position depends on how many users there are and how long each name is.
			uint count = (uint)userdata.Count;
			ba.write(count);
			foreach (GameUserData item in userdata)
			{
				// Each user is written as six fields in this order: uin, name, seatid, bullet,
				// gunid, score; the read loop uses the same order.
				ba.write(item.uin);
				ba.write(item.name);
				ba.write(item.seatid);
				ba.write(item.bullet);
				ba.write(item.gunid);
				ba.write(item.score);
			}
			ba.write(maxscore);
			ba.write(lefttime);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref intoroom_flag);
			ba.read(ref room_id);
			uint count = 0;
			ba.read(ref count);
			// For a count of 2, two complete six-field records are read before maxscore, so
			// maxscore is found only after both users have been consumed.
			for (uint i = 0; i < count; i++ )
			{
				GameUserData st_userdata= new GameUserData();
				ba.read(ref st_userdata.uin);
				ba.read(ref st_userdata.name);
				ba.read(ref st_userdata.seatid);
				ba.read(ref st_userdata.bullet);
				ba.read(ref st_userdata.gunid);
				ba.read(ref st_userdata.score);
				userdata.Add(st_userdata);
			}
			// Read after the list, matching packData, where these two fields come last.
			ba.read(ref maxscore);
			ba.read(ref lefttime);

		}

	}
	/// <summary>
	/// Body is source, channel, then version; channel is the only string and sits between the two
	/// numbers.
	/// </summary>
	public class IpListRequest : MsgHead
	{
		public uint source;
		public string channel = string.Empty;		
		public uint version;
		
		public IpListRequest()
		{			
			protocol_id = 10319u;
		}
		
		public IpListRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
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
	/// Body is a uint count followed by that many strings and nothing else.
	/// </summary>
	public class IpListRespone : MsgHead
	{
		public System.Collections.Generic.List<string> ipList = new System.Collections.Generic.List<string>();
		
		public IpListRespone()
		{			
			protocol_id = 110319u;
		}
		
		public IpListRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)ipList.Count;
			ba.write(count);
			// Strings are written in list order, and getData rebuilds the list in that same order.
			foreach (string item in ipList)
			{
				ba.write(item);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			for (uint i = 0; i < count; i++ )
			{
				// Each element starts as string.Empty before the read fills it, then is appended.
				string st_ipList = string.Empty;
				ba.read(ref st_ipList);
				ipList.Add(st_ipList);
			}

		}

	}
	/// <summary>
	/// Body is uin, language and four int reserve fields. The reserve fields are written and read
	/// like any other field, so each keeps its slot on the wire whatever value it holds.
	/// </summary>
	public class LanguageVersionRequest : MsgHead
	{
		public uint uin;
		public int language;
		public int reserve1;
		public int reserve2;
		public int reserve3;
		public int reserve4;
		
		public LanguageVersionRequest()
		{			
			protocol_id = 10302u;
		}
		
		public LanguageVersionRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(uin);
			ba.write(language);
			ba.write(reserve1);
			ba.write(reserve2);
			ba.write(reserve3);
			ba.write(reserve4);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref uin);
			ba.read(ref language);
			ba.read(ref reserve1);
			ba.read(ref reserve2);
			ba.read(ref reserve3);
			ba.read(ref reserve4);

		}

	}
	/// <summary>
	/// Body is eight fields: six numeric values, then reverse1 and the string reverse2, which comes
	/// last.
	/// </summary>
	public class LeaveCompetRespone : MsgHead
	{
		public uint baseScore;
		public uint plusScore;
		public uint rank;
		/// <summary>
		/// costType is signed while the other numeric fields are uint, so it goes through the int
		/// overloads.
		/// </summary>
		public int costType;
		public uint costNum;
		public uint leftTime;
		public uint reverse1;
		public string reverse2 = string.Empty;
		
		public LeaveCompetRespone()
		{			
			protocol_id = 110374u;
		}
		
		public LeaveCompetRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(baseScore);
			ba.write(plusScore);
			ba.write(rank);
			ba.write(costType);
			ba.write(costNum);
			ba.write(leftTime);
			ba.write(reverse1);
			ba.write(reverse2);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref baseScore);
			ba.read(ref plusScore);
			ba.read(ref rank);
			ba.read(ref costType);
			ba.read(ref costNum);
			ba.read(ref leftTime);
			ba.read(ref reverse1);
			ba.read(ref reverse2);

		}

	}
	/// <summary>
	/// Body is three strings (device_id, account, passwd), four uint fields, and then channel as
	/// the last string.
	/// </summary>
	public class LoginRequest : MsgHead
	{
		public string device_id = string.Empty;		
		public string account = string.Empty;		
		public string passwd = string.Empty;
		public uint new_flag;
		public uint source;
		public uint chg_account_flag;
		public uint version;
		public string channel = string.Empty;
		
		public LoginRequest()
		{			
			protocol_id = 10000u;
		}
		
		public LoginRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(device_id);
			ba.write(account);
			ba.write(passwd);
			ba.write(new_flag);
			ba.write(source);
			ba.write(chg_account_flag);
			ba.write(version);
			ba.write(channel);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref device_id);
			ba.read(ref account);
			ba.read(ref passwd);
			ba.read(ref new_flag);
			ba.read(ref source);
			ba.read(ref chg_account_flag);
			ba.read(ref version);
			ba.read(ref channel);

		}

	}
	/// <summary>
	/// Paired by id with LoginRequest. The body is a run of scalar account fields followed by four
	/// counted lists.
	/// </summary>
	public class LoginRespone : MsgHead
	{
		public string device_id = string.Empty;		
		public string account = string.Empty;
		public uint uin;
		public uint source;		
		public string nick = string.Empty;
		public uint vip;		
		public string mail = string.Empty;		
		public string mobile = string.Empty;
		public uint money;
		public uint coin;
		public uint ticket;
		public uint pkgsize;
		public uint signin;
		public uint bank_coin;
		public uint total_recharge;
		/// <summary>
		/// These lists are declared before newbie_flag and trumpet, yet on the wire both of those
		/// scalars come before all four lists. Declaration order does not set wire order; packData
		/// and getData do.
		/// </summary>
		public System.Collections.Generic.List<AreaInfo> area_list = new System.Collections.Generic.List<AreaInfo>();
		public System.Collections.Generic.List<FriendInfo> friend_list = new System.Collections.Generic.List<FriendInfo>();
		public System.Collections.Generic.List<PkgInfo> pkg_list = new System.Collections.Generic.List<PkgInfo>();
		public uint newbie_flag;
		public uint trumpet;
		public System.Collections.Generic.List<RechargeInfo> recharge_list = new System.Collections.Generic.List<RechargeInfo>();
		
		public LoginRespone()
		{			
			protocol_id = 110000u;
		}
		
		public LoginRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(device_id);
			ba.write(account);
			ba.write(uin);
			ba.write(source);
			ba.write(nick);
			ba.write(vip);
			ba.write(mail);
			ba.write(mobile);
			ba.write(money);
			ba.write(coin);
			ba.write(ticket);
			ba.write(pkgsize);
			ba.write(signin);
			ba.write(bank_coin);
			ba.write(total_recharge);
			// newbie_flag and trumpet are written right after total_recharge and before any list,
			// and getData reads them at the same point.
			ba.write(newbie_flag);
			ba.write(trumpet);
			// Each list is written as its own uint count followed by its entries. The lists go in
			// the order areas, friends, packages, recharges, and the reader walks them in that
			// order.
			uint areaCount = (uint)area_list.Count;
			ba.write(areaCount);
			foreach (AreaInfo area in area_list)
			{
				// Each area is written as six fields in this order; the read loop below reads them
				// identically.
				ba.write(area.game_id);
				ba.write(area.game_name);
				ba.write(area.area_id);
				ba.write(area.area_name);
				ba.write(area.area_flags);
				ba.write(area.area_note);
			}
			uint friendCount = (uint)friend_list.Count;
			ba.write(friendCount);
			foreach (FriendInfo friend in friend_list)
			{
				// Each friend is written as five fields in this order: f_type, f_uin, f_name,
				// today_gift, f_icon.
				ba.write(friend.f_type);
				ba.write(friend.f_uin);
				ba.write(friend.f_name);
				ba.write(friend.today_gift);
				ba.write(friend.f_icon);
			}
			uint pkgCount = (uint)pkg_list.Count;
			ba.write(pkgCount);
			foreach (PkgInfo pkg in pkg_list)
			{
				ba.write(pkg.item_id);
				ba.write(pkg.item_typeid);
				ba.write(pkg.num);
			}
			// The recharge list is the last part of the body, just before the tail.
			uint rechargeCount = (uint)recharge_list.Count;
			ba.write(rechargeCount);
			foreach (RechargeInfo recharge in recharge_list)
			{
				ba.write(recharge.recharge_id);
				ba.write(recharge.buy_num);
				ba.write(recharge.limit_num);
				ba.write(recharge.buy_flag);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref device_id);
			ba.read(ref account);
			ba.read(ref uin);
			ba.read(ref source);
			ba.read(ref nick);
			ba.read(ref vip);
			ba.read(ref mail);
			ba.read(ref mobile);
			ba.read(ref money);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref pkgsize);
			ba.read(ref signin);
			ba.read(ref bank_coin);
			ba.read(ref total_recharge);
			ba.read(ref newbie_flag);
			ba.read(ref trumpet);
			// Each list has its own count, starting at 0, so a zero count for one list skips only
			// that list's loop.
			uint areaCount = 0;
			ba.read(ref areaCount);
			for (uint i = 0; i < areaCount; i++ )
			{
				AreaInfo st_area_list= new AreaInfo();
				ba.read(ref st_area_list.game_id);
				ba.read(ref st_area_list.game_name);
				ba.read(ref st_area_list.area_id);
				ba.read(ref st_area_list.area_name);
				ba.read(ref st_area_list.area_flags);
				ba.read(ref st_area_list.area_note);
				area_list.Add(st_area_list);
			}
			uint friendCount = 0;
			ba.read(ref friendCount);
			for (uint i = 0; i < friendCount; i++ )
			{
				FriendInfo st_friend_list= new FriendInfo();
				ba.read(ref st_friend_list.f_type);
				ba.read(ref st_friend_list.f_uin);
				ba.read(ref st_friend_list.f_name);
				ba.read(ref st_friend_list.today_gift);
				ba.read(ref st_friend_list.f_icon);
				friend_list.Add(st_friend_list);
			}
			// For example, counts of 1, 0, 2 and 0 read one area, no friends, two package entries
			// and no recharges, in that order.
			uint pkgCount = 0;
			ba.read(ref pkgCount);
			for (uint i = 0; i < pkgCount; i++ )
			{
				PkgInfo st_pkg_list= new PkgInfo();
				ba.read(ref st_pkg_list.item_id);
				ba.read(ref st_pkg_list.item_typeid);
				ba.read(ref st_pkg_list.num);
				pkg_list.Add(st_pkg_list);
			}
			uint rechargeCount = 0;
			ba.read(ref rechargeCount);
			for (uint i = 0; i < rechargeCount; i++ )
			{
				RechargeInfo st_recharge_list= new RechargeInfo();
				ba.read(ref st_recharge_list.recharge_id);
				ba.read(ref st_recharge_list.buy_num);
				ba.read(ref st_recharge_list.limit_num);
				ba.read(ref st_recharge_list.buy_flag);
				recharge_list.Add(st_recharge_list);
			}

		}

	}
	/// <summary>
	/// Body holds only uin.
	/// </summary>
	public class LogoutRequest : MsgHead
	{
		public uint uin;
		
		public LogoutRequest()
		{			
			protocol_id = 10304u;
		}
		
		public LogoutRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Body holds only uin; paired by id with MailListRespone.
	/// </summary>
	public class MailListRequest : MsgHead
	{
		public uint uin;
		
		public MailListRequest()
		{			
			protocol_id = 10076u;
		}
		
		public MailListRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Body is a uint count followed by that many MailInfo entries.
	/// </summary>
	public class MailListRespone : MsgHead
	{
		public System.Collections.Generic.List<MailInfo> mail_list = new System.Collections.Generic.List<MailInfo>();
		
		public MailListRespone()
		{			
			protocol_id = 110076u;
		}
		
		public MailListRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)mail_list.Count;
			ba.write(count);
			// Each entry writes nine fields in a fixed order, from mail_id through send_time, and
			// the read loop consumes them in the same order.
			foreach (MailInfo item in mail_list)
			{
				ba.write(item.mail_id);
				ba.write(item.sender_id);
				ba.write(item.recv_id);
				ba.write(item.sender_name);
				ba.write(item.title);
				ba.write(item.content);
				ba.write(item.mail_type);
				ba.write(item.is_read);
				ba.write(item.send_time);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			for (uint i = 0; i < count; i++ )
			{
				MailInfo st_mail_list= new MailInfo();
				ba.read(ref st_mail_list.mail_id);
				ba.read(ref st_mail_list.sender_id);
				ba.read(ref st_mail_list.recv_id);
				ba.read(ref st_mail_list.sender_name);
				ba.read(ref st_mail_list.title);
				ba.read(ref st_mail_list.content);
				ba.read(ref st_mail_list.mail_type);
				ba.read(ref st_mail_list.is_read);
				ba.read(ref st_mail_list.send_time);
				mail_list.Add(st_mail_list);
			}

		}

	}
	/// <summary>
	/// Body is eight strings, written and read in declaration order.
	/// </summary>
	public class MiGuLoginRequest : MsgHead
	{
		public string userId = string.Empty;
		public string key = string.Empty;
		public string cpId = string.Empty;
		public string cpServiceId = string.Empty;		
		public string channelId = string.Empty;		
		public string p = string.Empty;		
		public string region = string.Empty;		
		public string Ua = string.Empty;
		
		public MiGuLoginRequest()
		{			
			protocol_id = 11030u;
		}
		
		public MiGuLoginRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(userId);
			ba.write(key);
			ba.write(cpId);
			ba.write(cpServiceId);
			ba.write(channelId);
			ba.write(p);
			ba.write(region);
			ba.write(Ua);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref userId);
			ba.read(ref key);
			ba.read(ref cpId);
			ba.read(ref cpServiceId);
			ba.read(ref channelId);
			ba.read(ref p);
			ba.read(ref region);
			ba.read(ref Ua);

		}

	}
	/// <summary>
	/// Same field layout and order as IPayOrderRequest, with its own protocol_id 11028.
	/// </summary>
	public class MiGuOrderRequest : MsgHead
	{
		public uint uin;
		public uint amount;
		public string channel = string.Empty;		
		public string deviceid = string.Empty;
		public uint source;
		
		public MiGuOrderRequest()
		{			
			protocol_id = 11028u;
		}
		
		public MiGuOrderRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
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
			getHeader(ba);
			
			ba.read(ref uin);
			ba.read(ref amount);
			ba.read(ref channel);
			ba.read(ref deviceid);
			ba.read(ref source);

		}

	}
	/// <summary>
	/// Body is a signed result, then the orderid string; same shape as IPayOrderRespone with a
	/// different id.
	/// </summary>
	public class MiGuOrderRespone : MsgHead
	{
		public int result;
		public string orderid = string.Empty;
		
		public MiGuOrderRespone()
		{			
			protocol_id = 111028u;
		}
		
		public MiGuOrderRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
			getHeader(ba);
			
			ba.read(ref result);
			ba.read(ref orderid);

		}

	}
	/// <summary>
	/// Body is nine strings in declaration order. hRet here is a string, while MiGuPayResultRespone
	/// declares its own hRet as an int.
	/// </summary>
	public class MiGuPayResultRequest : MsgHead
	{
		public string userId = string.Empty;
		public string contentId = string.Empty;
		public string consumeCode = string.Empty;
		public string cpId = string.Empty;
		public string hRet = string.Empty;
		public string status = string.Empty;
		public string versionId = string.Empty;
		public string cpparam = string.Empty;		
		public string packageID = string.Empty;
		
		public MiGuPayResultRequest()
		{			
			protocol_id = 11029u;
		}
		
		public MiGuPayResultRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(userId);
			ba.write(contentId);
			ba.write(consumeCode);
			ba.write(cpId);
			ba.write(hRet);
			ba.write(status);
			ba.write(versionId);
			ba.write(cpparam);
			ba.write(packageID);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref userId);
			ba.read(ref contentId);
			ba.read(ref consumeCode);
			ba.read(ref cpId);
			ba.read(ref hRet);
			ba.read(ref status);
			ba.read(ref versionId);
			ba.read(ref cpparam);
			ba.read(ref packageID);

		}

	}
	public class MiGuPayResultRespone : MsgHead
	{
		/// <summary>
		/// Signed int, written before the result string.
		/// </summary>
		public int hRet;
		public string result = string.Empty;
		
		public MiGuPayResultRespone()
		{			
			protocol_id = 111029u;
		}
		
		public MiGuPayResultRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(hRet);
			ba.write(result);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref hRet);
			ba.read(ref result);

		}

	}
	/// <summary>
	/// Body is uin, then old_passwd, then new_passwd; swapping the two string writes would swap
	/// their meaning for the reader.
	/// </summary>
	public class ModifyBankPassWdRequest : MsgHead
	{
		public uint uin;
		public string old_passwd = string.Empty;		
		public string new_passwd = string.Empty;
		
		public ModifyBankPassWdRequest()
		{			
			protocol_id = 10063u;
		}
		
		public ModifyBankPassWdRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(uin);
			ba.write(old_passwd);
			ba.write(new_passwd);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref uin);
			ba.read(ref old_passwd);
			ba.read(ref new_passwd);

		}

	}
	/// <summary>
	/// Paired by id with ModifyBankPassWdRequest; the body holds only uin.
	/// </summary>
	public class ModifyBankPassWdRespone : MsgHead
	{
		public uint uin;
		
		public ModifyBankPassWdRespone()
		{			
			protocol_id = 110063u;
		}
		
		public ModifyBankPassWdRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Starts with the same eight fields, in the same order, as LoginRequest, then appends ip,
	/// reserve1, reserve2 and the string reserve3.
	/// </summary>
	public class NewLoginRequest : MsgHead
	{
		public string device_id = string.Empty;		
		public string account = string.Empty;		
		public string passwd = string.Empty;
		public uint new_flag;
		public uint source;
		public uint chg_account_flag;
		public uint version;
		public string channel = string.Empty;
		public uint ip;
		public uint reserve1;
		public uint reserve2;
		public string reserve3 = string.Empty;
		
		public NewLoginRequest()
		{			
			protocol_id = 10500u;
		}
		
		public NewLoginRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			ba.write(device_id);
			ba.write(account);
			ba.write(passwd);
			ba.write(new_flag);
			ba.write(source);
			ba.write(chg_account_flag);
			ba.write(version);
			ba.write(channel);
			// These four fields follow channel, so the first eight fields line up byte for byte
			// with LoginRequest's body.
			ba.write(ip);
			ba.write(reserve1);
			ba.write(reserve2);
			ba.write(reserve3);

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			ba.read(ref device_id);
			ba.read(ref account);
			ba.read(ref passwd);
			ba.read(ref new_flag);
			ba.read(ref source);
			ba.read(ref chg_account_flag);
			ba.read(ref version);
			ba.read(ref channel);
			ba.read(ref ip);
			ba.read(ref reserve1);
			ba.read(ref reserve2);
			ba.read(ref reserve3);

		}

	}
	/// <summary>
	/// Body holds only uin; paired by id with NewMailListRespone.
	/// </summary>
	public class NewMailListRequest : MsgHead
	{
		public uint uin;
		
		public NewMailListRequest()
		{			
			protocol_id = 10097u;
		}
		
		public NewMailListRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Entries carry five fields each (mail_id, sender_name, title, mail_type, send_time), fewer
	/// than the nine sent per entry in MailListRespone.
	/// </summary>
	public class NewMailListRespone : MsgHead
	{
		public System.Collections.Generic.List<NewMailInfo> mail_list = new System.Collections.Generic.List<NewMailInfo>();
		
		public NewMailListRespone()
		{			
			protocol_id = 110097u;
		}
		
		public NewMailListRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)mail_list.Count;
			ba.write(count);
			foreach (NewMailInfo item in mail_list)
			{
				ba.write(item.mail_id);
				ba.write(item.sender_name);
				ba.write(item.title);
				ba.write(item.mail_type);
				ba.write(item.send_time);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			for (uint i = 0; i < count; i++ )
			{
				NewMailInfo st_mail_list= new NewMailInfo();
				ba.read(ref st_mail_list.mail_id);
				ba.read(ref st_mail_list.sender_name);
				ba.read(ref st_mail_list.title);
				ba.read(ref st_mail_list.mail_type);
				ba.read(ref st_mail_list.send_time);
				mail_list.Add(st_mail_list);
			}

		}

	}
	/// <summary>
	/// Same body layout as NewMailListRespone, so the two differ on the wire only in protocol_id.
	/// </summary>
	public class NewMailNotify : MsgHead
	{
		public System.Collections.Generic.List<NewMailInfo> mail_list = new System.Collections.Generic.List<NewMailInfo>();
		
		public NewMailNotify()
		{			
			// Set only by this constructor; the byte[] constructor does not assign it.
			protocol_id = 110094u;
		}
		
		public NewMailNotify (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)mail_list.Count;
			ba.write(count);
			foreach (NewMailInfo item in mail_list)
			{
				ba.write(item.mail_id);
				ba.write(item.sender_name);
				ba.write(item.title);
				ba.write(item.mail_type);
				ba.write(item.send_time);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			for (uint i = 0; i < count; i++ )
			{
				NewMailInfo st_mail_list= new NewMailInfo();
				ba.read(ref st_mail_list.mail_id);
				ba.read(ref st_mail_list.sender_name);
				ba.read(ref st_mail_list.title);
				ba.read(ref st_mail_list.mail_type);
				ba.read(ref st_mail_list.send_time);
				mail_list.Add(st_mail_list);
			}

		}

	}
	/// <summary>
	/// Body holds only uin.
	/// </summary>
	public class NewbieCompleteRequest : MsgHead
	{
		public uint uin;
		
		public NewbieCompleteRequest()
		{			
			protocol_id = 10068u;
		}
		
		public NewbieCompleteRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Paired by id with NewbieCompleteRequest; the body holds only uin.
	/// </summary>
	public class NewbieCompleteRespone : MsgHead
	{
		public uint uin;
		
		public NewbieCompleteRespone()
		{			
			protocol_id = 110068u;
		}
		
		public NewbieCompleteRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Body is a counted list of NoticeData, with each entry sent as level, title, note, then time.
	/// </summary>
	public class NoticeRespone : MsgHead
	{
		public System.Collections.Generic.List<NoticeData> data = new System.Collections.Generic.List<NoticeData>();
		
		public NoticeRespone()
		{			
			protocol_id = 110039u;
		}
		
		public NoticeRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)data.Count;
			ba.write(count);
			foreach (NoticeData item in data)
			{
				ba.write(item.level);
				ba.write(item.title);
				ba.write(item.note);
				ba.write(item.time);
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			// Each iteration reads the four fields in the order packData wrote them, then appends
			// the entry.
			for (uint i = 0; i < count; i++ )
			{
				NoticeData st_data= new NoticeData();
				ba.read(ref st_data.level);
				ba.read(ref st_data.title);
				ba.read(ref st_data.note);
				ba.read(ref st_data.time);
				data.Add(st_data);
			}

		}

	}
	/// <summary>
	/// Body holds only uin; paired by id with ObjOrderBroadcastRespone.
	/// </summary>
	public class ObjOrderBroadcastRequest : MsgHead
	{
		public uint uin;
		
		public ObjOrderBroadcastRequest()
		{			
			protocol_id = 10088u;
		}
		
		public ObjOrderBroadcastRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
	/// Body is a counted list of broadcastInfo, with each entry sent as type then data.
	/// </summary>
	public class ObjOrderBroadcastRespone : MsgHead
	{		
		public System.Collections.Generic.List<broadcastInfo> broadcastData = new System.Collections.Generic.List<broadcastInfo>();
		
		public ObjOrderBroadcastRespone()
		{			
			protocol_id = 110088u;
		}
		
		public ObjOrderBroadcastRespone (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			
			uint count = (uint)broadcastData.Count;
			ba.write(count);
			foreach (broadcastInfo item in broadcastData)
			{
				ba.write( item.type );
				ba.write( item.data );
			}

			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			
			uint count = 0;
			ba.read(ref count);
			for (uint i = 0; i < count; i++ )
			{
				// For a count of 0 nothing is read past the count, and broadcastData stays as it
				// was.
				broadcastInfo st_broadcastData= new broadcastInfo();
				ba.read(ref st_broadcastData.type);
				ba.read(ref st_broadcastData.data);
				broadcastData.Add(st_broadcastData);
			}

		}

	}
	/// <summary>
	/// Body holds only uin, under protocol_id 10080.
	/// </summary>
	public class ObjectShopListRequest : MsgHead
	{
		public uint uin;
		
		public ObjectShopListRequest()
		{			
			protocol_id = 10080u;
		}
		
		public ObjectShopListRequest (byte[] buf)
		{
			ByteArray ba = new ByteArray(buf,0);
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
}
