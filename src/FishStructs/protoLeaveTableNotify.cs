/*
 * Message 5207 carrying a user id, a table id and a one-byte seat id, written and read in that
 * order.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoLeaveTableNotify : MsgHead 
	{
		public uint uin;	
		public uint tableId;	
		/// <summary>
		/// seatId is a byte, so only 0 to 255 can travel in this field.
		/// </summary>
		public byte seatId;	
		

		public protoLeaveTableNotify() 
		{
			protocol_id = 5207;
		}
		public protoLeaveTableNotify(byte[] buf) 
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
