/*
 * Request 5115 carrying a user id, and reply 5116 carrying that id field with 64-bit coin and
 * ticket amounts and a signed result. The numbering sits just below the draw-wealth pair 5117 and
 * 5118.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoQueryWealthRequest : MsgHead 
	{
		public uint uin;	
		

		public protoQueryWealthRequest() 
		{
			protocol_id = 5115;
		}
		public protoQueryWealthRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
		}

	}

	public class protoQueryWealthRespone : MsgHead 
	{
		public uint uin;	
		public long coin;	
		public long ticket;	
		public int result;	
		

		public protoQueryWealthRespone() 
		{
			protocol_id = 5116;
		}
		/// <summary>
		/// Parses from offset 0 of buf without assigning protocol_id here.
		/// </summary>
		public protoQueryWealthRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(coin);
			ba.write(ticket);
			// result goes last, after both 64-bit amounts.
			ba.write(result);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref result);
		}

	}

}
