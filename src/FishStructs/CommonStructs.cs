/*
 * Defines request and response messages that are turned into bytes and back through the ByteArray
 * reader and writer. Each class derives from MsgHead and follows one pattern. The parameterless
 * constructor stamps a protocol_id so the object can be filled in and sent. The byte[] constructor
 * decodes a received buffer from offset 0 by calling getData. packData writes the header, then
 * each field in a fixed order, then the tail, and getData reads the header and the fields back in
 * that same order, so the two methods must always be changed together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace FishStructs
{
	#region generated protocol

	/// <summary>
	/// Response carrying one item's type id, name, class, image URL and two reverse fields, under
	/// protocol id 110372; the six values travel in the order packData writes them.
	/// </summary>
	public class QueryItemInfoRespone : MsgHead
	{
		public uint		itemTypeId;
		public string	itemName = string.Empty;
		public uint		itemClass;
		public string	pngUrl = string.Empty;
		/// <summary>
		/// reverse1 and reverse2 are read and written like any other field, so they keep their
		/// slots on the wire even when unused and cannot be dropped without shifting every later
		/// value.
		/// </summary>
		public uint		reverse1;
		public string	reverse2 = string.Empty;
		
		/// <summary>
		/// Sending side: sets the id the receiver uses to pick this class; fields keep their
		/// defaults (zero or string.Empty) until the caller assigns them.
		/// </summary>
		public QueryItemInfoRespone()
		{
			protocol_id = 110372;
		}
		/// <summary>
		/// Receiving side: protocol_id is not assigned here, so after construction it holds
		/// whatever getHeader or the base class leaves in it.
		/// </summary>
		public QueryItemInfoRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		/// <summary>
		/// Field order here is the wire contract; swapping two writes, even of the same type, makes
		/// the peer read values into the wrong fields without any error.
		/// </summary>
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( itemTypeId );
			ba.write( itemName );
			ba.write( itemClass );
			ba.write( pngUrl );
			ba.write( reverse1 );
			ba.write( reverse2 );
			packTail( ba );
		}
		/// <summary>
		/// Reads in exactly the order packData writes; each ByteArray.read overload is chosen by
		/// the field's C# type, so a type change alters both the encoding and the decoding.
		/// </summary>
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref itemTypeId );
			ba.read( ref itemName );
			ba.read( ref itemClass );
			ba.read( ref pngUrl );
			ba.read( ref reverse1 );
			ba.read( ref reverse2 );
		}
	};
	/// <summary>
	/// Asks for the liveness task list of the player identified by uin; most response ids in this
	/// file are the request id plus 100000, so the answer comes back as 110345.
	/// </summary>
	public class QueryLivenessTaskInfoRequest : MsgHead
	{
		public uint		uin;
		
		public QueryLivenessTaskInfoRequest()
		{
			protocol_id = 10345;
		}
		public QueryLivenessTaskInfoRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	public class QueryLivenessTaskInfoRespone : MsgHead
	{
		/// <summary>
		/// Starts as an empty list, so a message built by either constructor never has a null list
		/// and packData can always take its Count.
		/// </summary>
		public List<TaskInfo>		task_list = new List<TaskInfo>();
		
		public QueryLivenessTaskInfoRespone()
		{
			protocol_id = 110345;
		}
		public QueryLivenessTaskInfoRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			// The list goes out as a uint count followed by four values per task; with two tasks
			// the body is 2, then task_id, status, complete_value, remaining_time for the first,
			// then the same four for the second.
			uint task_list_count = (uint)task_list.Count;
			ba.write( task_list_count );
			foreach( TaskInfo task_list_item in task_list )
			{
				ba.write( task_list_item.task_id );
				ba.write( task_list_item.status );
				ba.write( task_list_item.complete_value );
				ba.write( task_list_item.remaining_time );
			}
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			// Starting at 0 means a count of zero skips the loop and leaves task_list as it was.
			uint task_list_count = 0;
			ba.read( ref task_list_count );
			for( uint task_list_i = 0; task_list_i < task_list_count; ++task_list_i )
			{
				// A new TaskInfo per entry keeps each list element separate; reusing one object
				// across iterations would fill the list with the same entry.
				TaskInfo task_list_item = new TaskInfo();
				ba.read( ref task_list_item.task_id );
				ba.read( ref task_list_item.status );
				ba.read( ref task_list_item.complete_value );
				ba.read( ref task_list_item.remaining_time );
				// Entries are appended to whatever task_list already holds; the byte[] constructor
				// starts from the empty list made by the field initializer, so it ends with
				// exactly task_list_count items.
				task_list.Add( task_list_item );
			}
		}
	};
	/// <summary>
	/// Asks for the operating activities of the player in uin; the answer is
	/// QueryOperateActivityRespone under 110360.
	/// </summary>
	public class QueryOperateActivityRequest : MsgHead
	{
		public uint		uin;
		
		public QueryOperateActivityRequest()
		{
			protocol_id = 10360;
		}
		public QueryOperateActivityRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	public class QueryOperateActivityRespone : MsgHead
	{
		/// <summary>
		/// title_list and data_list are independent lists; entries are linked only by sharing an
		/// acti_id value, which this class does not check.
		/// </summary>
		public List<OperateActivityTitle>		title_list = new List<OperateActivityTitle>();
		public List<OperateActivityData>		data_list = new List<OperateActivityData>();
		
		public QueryOperateActivityRespone()
		{
			protocol_id = 110360;
		}
		public QueryOperateActivityRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			// Both lists are written back to back, each with its own uint count: one title and
			// three data entries give 1, four title values, 3, then twenty-four data values.
			uint title_list_count = (uint)title_list.Count;
			ba.write( title_list_count );
			// Each title is written as acti_id, title, begin_time, end_time; getData reads the
			// same four in the same order.
			foreach( OperateActivityTitle title_list_item in title_list )
			{
				ba.write( title_list_item.acti_id );
				ba.write( title_list_item.title );
				ba.write( title_list_item.begin_time );
				ba.write( title_list_item.end_time );
			}
			uint data_list_count = (uint)data_list.Count;
			ba.write( data_list_count );
			// Each data entry carries eight values; the order must stay identical to the reads in
			// getData.
			foreach( OperateActivityData data_list_item in data_list )
			{
				ba.write( data_list_item.acti_id );
				ba.write( data_list_item.data_id );
				ba.write( data_list_item.note );
				ba.write( data_list_item.type );
				ba.write( data_list_item.status );
				ba.write( data_list_item.complete_value );
				ba.write( data_list_item.target_value );
				ba.write( data_list_item.reward_id );
			}
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			uint title_list_count = 0;
			ba.read( ref title_list_count );
			for( uint title_list_i = 0; title_list_i < title_list_count; ++title_list_i )
			{
				OperateActivityTitle title_list_item = new OperateActivityTitle();
				ba.read( ref title_list_item.acti_id );
				ba.read( ref title_list_item.title );
				ba.read( ref title_list_item.begin_time );
				ba.read( ref title_list_item.end_time );
				title_list.Add( title_list_item );
			}
			// The second count is only at the right position after every title has been read, so
			// the title loop must finish first.
			uint data_list_count = 0;
			ba.read( ref data_list_count );
			for( uint data_list_i = 0; data_list_i < data_list_count; ++data_list_i )
			{
				OperateActivityData data_list_item = new OperateActivityData();
				ba.read( ref data_list_item.acti_id );
				ba.read( ref data_list_item.data_id );
				ba.read( ref data_list_item.note );
				ba.read( ref data_list_item.type );
				ba.read( ref data_list_item.status );
				ba.read( ref data_list_item.complete_value );
				ba.read( ref data_list_item.target_value );
				ba.read( ref data_list_item.reward_id );
				data_list.Add( data_list_item );
			}
		}
	};
	/// <summary>
	/// Asks about the sharp-time gift for uin; the matching response is QuerySharpTimeGiftRespone
	/// under 110046 and the claim is ReceiveSharpTimeGiftRequest under 10047.
	/// </summary>
	public class QuerySharpTimeGiftRequest : MsgHead
	{
		public uint		uin;
		
		public QuerySharpTimeGiftRequest()
		{
			protocol_id = 10046;
		}
		public QuerySharpTimeGiftRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// act_key is unsigned and status signed, so each goes through a different ByteArray overload.
	/// </summary>
	public class QuerySharpTimeGiftRespone : MsgHead
	{
		public uint		act_key;
		public int		status;
		
		public QuerySharpTimeGiftRespone()
		{
			protocol_id = 110046;
		}
		public QuerySharpTimeGiftRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( act_key );
			ba.write( status );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref act_key );
			ba.read( ref status );
		}
	};
	/// <summary>
	/// Task-info query for uin under protocol id 10057, with the same single-field layout as the
	/// other query requests.
	/// </summary>
	public class QueryTaskInfoRequest : MsgHead
	{
		public uint		uin;
		
		public QueryTaskInfoRequest()
		{
			protocol_id = 10057;
		}
		public QueryTaskInfoRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// Asks for the VIP fish reward of uin; QueryVipFishRewardRespone, id 110314, answers with a
	/// single ticket value.
	/// </summary>
	public class QueryVipFishRewardRequest : MsgHead
	{
		public uint		uin;
		
		public QueryVipFishRewardRequest()
		{
			protocol_id = 10314;
		}
		public QueryVipFishRewardRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	public class QueryVipFishRewardRespone : MsgHead
	{
		public uint		ticket;
		
		public QueryVipFishRewardRespone()
		{
			protocol_id = 110314;
		}
		public QueryVipFishRewardRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( ticket );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref ticket );
		}
	};
	/// <summary>
	/// VIP reward query for uin under 10066; the claim itself is ReceiveVipRewardRequest under
	/// 10065.
	/// </summary>
	public class QueryVipRewardRequest : MsgHead
	{
		public uint		uin;
		
		public QueryVipRewardRequest()
		{
			protocol_id = 10066;
		}
		public QueryVipRewardRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// Asks for the wealth of uin; the answer is QueryWealthRespone under 110309.
	/// </summary>
	public class QueryWealthRequest : MsgHead
	{
		public uint		uin;
		
		public QueryWealthRequest()
		{
			protocol_id = 10309;
		}
		public QueryWealthRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	public class QueryWealthRespone : MsgHead
	{
		/// <summary>
		/// coin and ticket are long here while most other amounts in this file are uint, so this
		/// message uses the long overloads of write and read.
		/// </summary>
		public long		coin;
		public long		ticket;
		public int		result;
		
		public QueryWealthRespone()
		{
			protocol_id = 110309;
		}
		public QueryWealthRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( coin );
			ba.write( ticket );
			ba.write( result );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref coin );
			ba.read( ref ticket );
			ba.read( ref result );
		}
	};
	/// <summary>
	/// mail_id is written before uin here, while ReceiveMailRewardRequest writes uin first; each
	/// class's own order is what the receiver expects.
	/// </summary>
	public class ReadMailRequest : MsgHead
	{
		public uint		mail_id;
		public uint		uin;
		
		public ReadMailRequest()
		{
			protocol_id = 10075;
		}
		public ReadMailRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( mail_id );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref mail_id );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// Confirms a read by echoing only mail_id, under 110075.
	/// </summary>
	public class ReadMailRespone : MsgHead
	{
		public uint		mail_id;
		
		public ReadMailRespone()
		{
			protocol_id = 110075;
		}
		public ReadMailRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( mail_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref mail_id );
		}
	};
	/// <summary>
	/// Same two fields and order as ReadMailRequest but under id 10095, so the receiver tells the
	/// two apart only by protocol_id.
	/// </summary>
	public class ReadNewMailRequest : MsgHead
	{
		public uint		mail_id;
		public uint		uin;
		
		public ReadNewMailRequest()
		{
			protocol_id = 10095;
		}
		public ReadNewMailRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( mail_id );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref mail_id );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// Returns a mail's content and attached amounts; items is carried as a single string, and this
	/// class does not parse it.
	/// </summary>
	public class ReadNewMailRespone : MsgHead
	{
		public uint		mail_id;
		public string	content = string.Empty;
		public uint		coin;
		public uint		ticket;
		public uint		money;
		public string	items = string.Empty;
		
		public ReadNewMailRespone()
		{
			protocol_id = 110095;
		}
		public ReadNewMailRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( mail_id );
			ba.write( content );
			ba.write( coin );
			ba.write( ticket );
			ba.write( money );
			ba.write( items );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref mail_id );
			ba.read( ref content );
			ba.read( ref coin );
			ba.read( ref ticket );
			ba.read( ref money );
			ba.read( ref items );
		}
	};
	public class ReceiveMailRewardRequest : MsgHead
	{
		public uint		uin;
		public uint		mail_id;
		
		public ReceiveMailRewardRequest()
		{
			protocol_id = 10096;
		}
		public ReceiveMailRewardRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( mail_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref mail_id );
		}
	};
	/// <summary>
	/// result comes first so it can be read before the reward amounts; items is a string, as in
	/// ReadNewMailRespone.
	/// </summary>
	public class ReceiveMailRewardRespone : MsgHead
	{
		public int		result;
		public uint		coin;
		public uint		ticket;
		public uint		money;
		public string	items = string.Empty;
		
		public ReceiveMailRewardRespone()
		{
			protocol_id = 110096;
		}
		public ReceiveMailRewardRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			ba.write( coin );
			ba.write( ticket );
			ba.write( money );
			ba.write( items );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
			ba.read( ref coin );
			ba.read( ref ticket );
			ba.read( ref money );
			ba.read( ref items );
		}
	};
	/// <summary>
	/// Claims the sharp-time gift for uin; ReceiveSharpTimeGiftRespone under 110047 answers with a
	/// single signed result.
	/// </summary>
	public class ReceiveSharpTimeGiftRequest : MsgHead
	{
		public uint		uin;
		
		public ReceiveSharpTimeGiftRequest()
		{
			protocol_id = 10047;
		}
		public ReceiveSharpTimeGiftRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	public class ReceiveSharpTimeGiftRespone : MsgHead
	{
		public int		result;
		
		public ReceiveSharpTimeGiftRespone()
		{
			protocol_id = 110047;
		}
		public ReceiveSharpTimeGiftRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
		}
	};
	/// <summary>
	/// Claims the VIP reward for the level in vip_level on behalf of uin; uin goes out first.
	/// </summary>
	public class ReceiveVipRewardRequest : MsgHead
	{
		public uint		uin;
		public uint		vip_level;
		
		public ReceiveVipRewardRequest()
		{
			protocol_id = 10065;
		}
		public ReceiveVipRewardRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( vip_level );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref vip_level );
		}
	};
	/// <summary>
	/// result is uint here, unlike the int result of several other responses, so its encoding
	/// follows the uint overload.
	/// </summary>
	public class ReceiveVipRewardRespone : MsgHead
	{
		public uint		result;
		public uint		reward_id;
		
		public ReceiveVipRewardRespone()
		{
			protocol_id = 110065;
		}
		public ReceiveVipRewardRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			ba.write( reward_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
			ba.read( ref reward_id );
		}
	};
	/// <summary>
	/// Recharge check for a recharge_id; the response RechargeCheckExRespone carries the same two
	/// fields in the same order.
	/// </summary>
	public class RechargeCheckExRequest : MsgHead
	{
		public uint		uin;
		public uint		recharge_id;
		
		public RechargeCheckExRequest()
		{
			protocol_id = 10369;
		}
		public RechargeCheckExRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( recharge_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref recharge_id );
		}
	};
	/// <summary>
	/// Mirrors the request's layout exactly, so the two classes differ on the wire only by
	/// protocol_id (10369 versus 110369).
	/// </summary>
	public class RechargeCheckExRespone : MsgHead
	{
		public uint		uin;
		public uint		recharge_id;
		
		public RechargeCheckExRespone()
		{
			protocol_id = 110369;
		}
		public RechargeCheckExRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( recharge_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref recharge_id );
		}
	};
	/// <summary>
	/// Recharge check by amount, with money in place of recharge_id; answered by
	/// RechargeCheckRespone under 110069 with the same layout.
	/// </summary>
	public class RechargeCheckRequest : MsgHead
	{
		public uint		uin;
		public uint		money;
		
		public RechargeCheckRequest()
		{
			protocol_id = 10069;
		}
		public RechargeCheckRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( money );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref money );
		}
	};
	public class RechargeCheckRespone : MsgHead
	{
		public uint		uin;
		public uint		money;
		
		public RechargeCheckRespone()
		{
			protocol_id = 110069;
		}
		public RechargeCheckRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( money );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref money );
		}
	};
	/// <summary>
	/// Notification carrying only uin under protocol id 1014, a four-digit id unlike the five-digit
	/// request ids elsewhere in this file.
	/// </summary>
	public class RechargeNotifyRequest : MsgHead
	{
		public uint		uin;
		
		public RechargeNotifyRequest()
		{
			protocol_id = 1014;
		}
		public RechargeNotifyRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	};
	/// <summary>
	/// Recharge request for recharge_id on behalf of uin; answered by RechargeRespone under 110064.
	/// </summary>
	public class RechargeRequest : MsgHead
	{
		public uint		uin;
		public uint		recharge_id;
		
		public RechargeRequest()
		{
			protocol_id = 10064;
		}
		public RechargeRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( recharge_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref recharge_id );
		}
	};
	/// <summary>
	/// Eight uint values in a fixed order; receivers must read all eight even when they need only a
	/// few, because each value's position depends on the ones before it.
	/// </summary>
	public class RechargeRespone : MsgHead
	{
		public uint		uin;
		public uint		total_recharge;
		public uint		vip;
		public uint		money;
		public uint		coin;
		public uint		ticket;
		public uint		recharge_money;
		public uint		recharge_rmb;
		
		public RechargeRespone()
		{
			protocol_id = 110064;
		}
		public RechargeRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( total_recharge );
			ba.write( vip );
			ba.write( money );
			ba.write( coin );
			ba.write( ticket );
			ba.write( recharge_money );
			ba.write( recharge_rmb );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref total_recharge );
			ba.read( ref vip );
			ba.read( ref money );
			ba.read( ref coin );
			ba.read( ref ticket );
			ba.read( ref recharge_money );
			ba.read( ref recharge_rmb );
		}
	};
	/// <summary>
	/// Same eight fields in the same order as RechargeRespone with recharge_id added at the end,
	/// under 110366; reading it as RechargeRespone would decode the first eight correctly and leave
	/// recharge_id unread.
	/// </summary>
	public class RechargeResponeEx : MsgHead
	{
		public uint		uin;
		public uint		total_recharge;
		public uint		vip;
		public uint		money;
		public uint		coin;
		public uint		ticket;
		public uint		recharge_money;
		public uint		recharge_rmb;
		public uint		recharge_id;
		
		public RechargeResponeEx()
		{
			protocol_id = 110366;
		}
		public RechargeResponeEx( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( total_recharge );
			ba.write( vip );
			ba.write( money );
			ba.write( coin );
			ba.write( ticket );
			ba.write( recharge_money );
			ba.write( recharge_rmb );
			ba.write( recharge_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref total_recharge );
			ba.read( ref vip );
			ba.read( ref money );
			ba.read( ref coin );
			ba.read( ref ticket );
			ba.read( ref recharge_money );
			ba.read( ref recharge_rmb );
			ba.read( ref recharge_id );
		}
	};
	/// <summary>
	/// Sends an order id and a code as two strings, orderid first; answered by
	/// RechgeIdfyCodeRespone under 110201.
	/// </summary>
	public class RechgeIdfyCodeRequest : MsgHead
	{
		public string	orderid = string.Empty;
		public string	code = string.Empty;
		
		public RechgeIdfyCodeRequest()
		{
			protocol_id = 10201;
		}
		public RechgeIdfyCodeRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( orderid );
			ba.write( code );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref orderid );
			ba.read( ref code );
		}
	};
	/// <summary>
	/// Returns a uint result and a string payload; data is carried as an opaque string and not
	/// interpreted here.
	/// </summary>
	public class RechgeIdfyCodeRespone : MsgHead
	{
		public uint		result;
		public string	data = string.Empty;
		
		public RechgeIdfyCodeRespone()
		{
			protocol_id = 110201;
		}
		public RechgeIdfyCodeRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			ba.write( data );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
			ba.read( ref data );
		}
	};
	/// <summary>
	/// Sends only orderid; the response RechgeMessageRespone under 110202 has the same
	/// result-then-data layout as RechgeIdfyCodeRespone.
	/// </summary>
	public class RechgeMessageRequest : MsgHead
	{
		public string	orderid = string.Empty;
		
		public RechgeMessageRequest()
		{
			protocol_id = 10202;
		}
		public RechgeMessageRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( orderid );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref orderid );
		}
	};
	public class RechgeMessageRespone : MsgHead
	{
		public uint		result;
		public string	data = string.Empty;
		
		public RechgeMessageRespone()
		{
			protocol_id = 110202;
		}
		public RechgeMessageRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			ba.write( data );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
			ba.read( ref data );
		}
	};
	/// <summary>
	/// Incoming message with a name and a data string, under 110018; name is written and read
	/// before data.
	/// </summary>
	public class RecvMsgRespone : MsgHead
	{
		public string	name = string.Empty;
		public string	data = string.Empty;
		
		public RecvMsgRespone()
		{
			protocol_id = 110018;
		}
		public RecvMsgRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( name );
			ba.write( data );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref name );
			ba.read( ref data );
		}
	};
	/// <summary>
	/// Extended password reset under 10308 that adds channel and source to the fields of
	/// ResetPasswdRequest.
	/// </summary>
	public class ResetPasswdNewRequest : MsgHead
	{
		/// <summary>
		/// source is declared first but is written and read last; the wire order comes from
		/// packData and getData, not from the declaration order.
		/// </summary>
		public uint		source;
		public string	msisdn = string.Empty;
		public string	channel = string.Empty;
		public string	verify_code = string.Empty;
		public string	new_passwd = string.Empty;
		
		public ResetPasswdNewRequest()
		{
			protocol_id = 10308;
		}
		public ResetPasswdNewRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		/// <summary>
		/// Four strings then the uint source; moving source back to its declared position would
		/// break peers that expect this layout.
		/// </summary>
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( msisdn );
			ba.write( channel );
			ba.write( verify_code );
			ba.write( new_passwd );
			ba.write( source );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref msisdn );
			ba.read( ref channel );
			ba.read( ref verify_code );
			ba.read( ref new_passwd );
			ba.read( ref source );
		}
	};
	/// <summary>
	/// Signed result for the extended reset, under 110308.
	/// </summary>
	public class ResetPasswdNewRespone : MsgHead
	{
		public int		result;
		
		public ResetPasswdNewRespone()
		{
			protocol_id = 110308;
		}
		public ResetPasswdNewRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
		}
	};
	/// <summary>
	/// Three-string reset (msisdn, verify_code, new_passwd) under 10044, answered by
	/// ResetPasswdRespone under 110044.
	/// </summary>
	public class ResetPasswdRequest : MsgHead
	{
		public string	msisdn = string.Empty;
		public string	verify_code = string.Empty;
		public string	new_passwd = string.Empty;
		
		public ResetPasswdRequest()
		{
			protocol_id = 10044;
		}
		public ResetPasswdRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( msisdn );
			ba.write( verify_code );
			ba.write( new_passwd );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref msisdn );
			ba.read( ref verify_code );
			ba.read( ref new_passwd );
		}
	};
	public class ResetPasswdRespone : MsgHead
	{
		public int		result;
		
		public ResetPasswdRespone()
		{
			protocol_id = 110044;
		}
		public ResetPasswdRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref result );
		}
	};
	/// <summary>
	/// Asks for rooms of one game type and area for uin, three uint values in that order.
	/// </summary>
	public class RoomListRequest : MsgHead
	{
		public uint		uin;
		public uint		game_typeid;
		public uint		area_typeid;
		
		public RoomListRequest()
		{
			protocol_id = 10001;
		}
		public RoomListRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( game_typeid );
			ba.write( area_typeid );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref game_typeid );
			ba.read( ref area_typeid );
		}
	};
	/// <summary>
	/// area_typeid is written before the room count, so a reader must take it first or the count
	/// will be misread.
	/// </summary>
	public class RoomListRespone : MsgHead
	{
		public uint				area_typeid;
		public List<RoomListData>		room_data = new List<RoomListData>();
		
		public RoomListRespone()
		{
			protocol_id = 110001;
		}
		public RoomListRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( area_typeid );
			// Each room adds seventeen values after the count; with three rooms the body is
			// area_typeid, 3, then 51 values.
			uint room_data_count = (uint)room_data.Count;
			ba.write( room_data_count );
			// The seventeen per-room writes must match the seventeen reads in getData one for one;
			// adding a field means adding it at the same position in both loops.
			foreach( RoomListData room_data_item in room_data )
			{
				ba.write( room_data_item.room_id );
				ba.write( room_data_item.room_name );
				ba.write( room_data_item.room_flag );
				ba.write( room_data_item.online_numbers );
				ba.write( room_data_item.mincoin );
				ba.write( room_data_item.gunlist );
				ba.write( room_data_item.chage_count );
				ba.write( room_data_item.maxchage_count );
				ba.write( room_data_item.openflag );
				ba.write( room_data_item.lefttime );
				ba.write( room_data_item.endtime );
				ba.write( room_data_item.nexttime );
				ba.write( room_data_item.staytime );
				ba.write( room_data_item.cur_cost );
				ba.write( room_data_item.cur_score );
				ba.write( room_data_item.user_score );
				ba.write( room_data_item.user_ranking );
			}
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref area_typeid );
			// A count of zero leaves room_data unchanged after area_typeid has been read.
			uint room_data_count = 0;
			ba.read( ref room_data_count );
			for( uint room_data_i = 0; room_data_i < room_data_count; ++room_data_i )
			{
				// A fresh RoomListData per room keeps entries separate; results are appended to
				// room_data, which the byte[] constructor starts as empty.
				RoomListData room_data_item = new RoomListData();
				ba.read( ref room_data_item.room_id );
				ba.read( ref room_data_item.room_name );
				ba.read( ref room_data_item.room_flag );
				ba.read( ref room_data_item.online_numbers );
				ba.read( ref room_data_item.mincoin );
				ba.read( ref room_data_item.gunlist );
				ba.read( ref room_data_item.chage_count );
				ba.read( ref room_data_item.maxchage_count );
				ba.read( ref room_data_item.openflag );
				ba.read( ref room_data_item.lefttime );
				ba.read( ref room_data_item.endtime );
				ba.read( ref room_data_item.nexttime );
				ba.read( ref room_data_item.staytime );
				ba.read( ref room_data_item.cur_cost );
				ba.read( ref room_data_item.cur_score );
				ba.read( ref room_data_item.user_score );
				ba.read( ref room_data_item.user_ranking );
				room_data.Add( room_data_item );
			}
		}
	};
	/// <summary>
	/// Asks for the tables of roomId on behalf of uin, under 10305; uin precedes roomId on the
	/// wire.
	/// </summary>
	public class RoomTableRequest : MsgHead
	{
		public uint		uin;
		public uint		roomId;
		
		public RoomTableRequest()
		{
			protocol_id = 10305;
		}
		public RoomTableRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( roomId );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref roomId );
		}
	};
	/// <summary>
	/// Asks for the rule text of the activity acti_id; answered by RuleOperateActivityRespone under
	/// 110362.
	/// </summary>
	public class RuleOperateActivityRequest : MsgHead
	{
		public uint		uin;
		public uint		acti_id;
		
		public RuleOperateActivityRequest()
		{
			protocol_id = 10362;
		}
		public RuleOperateActivityRequest( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( acti_id );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref acti_id );
		}
	};
	/// <summary>
	/// Returns the acti_id that was asked about together with its rule text, so a receiver can
	/// match the reply to its request.
	/// </summary>
	public class RuleOperateActivityRespone : MsgHead
	{
		public uint		acti_id;
		public string	text = string.Empty;
		
		public RuleOperateActivityRespone()
		{
			protocol_id = 110362;
		}
		public RuleOperateActivityRespone( byte[] buf )
		{
			ByteArray ba = new ByteArray( buf, 0 );
			getData( ba );
		}
		
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( acti_id );
			ba.write( text );
			packTail( ba );
		}
		public override void getData( ByteArray ba)
		{
			getHeader( ba );
			ba.read( ref acti_id );
			ba.read( ref text );
		}
	};

	#endregion
}
