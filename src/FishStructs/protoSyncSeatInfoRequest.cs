/*
 * Request 5209 carrying a user id, a table id and a one-byte seat id. This is the same three-field
 * layout as message 5207, so only the protocol id distinguishes them.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoSyncSeatInfoRequest : MsgHead 
	{
		public uint uin;	
		public uint tableId;	
		public byte seatId;	
		

		public protoSyncSeatInfoRequest() 
		{
			protocol_id = 5209;
		}
		public protoSyncSeatInfoRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(tableId);
			ba.write(seatId);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref tableId);
			ba.read(ref seatId);
		}

	}

}
