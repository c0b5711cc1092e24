/*
 * Request message 5111 carrying a user id, a 64-bit coin amount, 32-bit ticket and money amounts,
 * and six reserve integers. The reserve integers are written and read like any other field, in
 * declaration order.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoGameCarryWealthReq : MsgHead 
	{
		public uint uin;	
		public long coin;	
		/// <summary>
		/// ticket is an int here but a long in the wealth messages 5115 to 5118, so a different
		/// write overload applies and fewer bytes go on the wire.
		/// </summary>
		public int ticket;	
		public int money;	
		public int reserve1;	
		public int reserve2;	
		public int reserve3;	
		public int reserve4;	
		public int reserve5;	
		public int reserve6;	
		

		public protoGameCarryWealthReq() 
		{
			protocol_id = 5111;
		}
		public protoGameCarryWealthReq(byte[] buf) 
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
			ba.write(money);
			ba.write(reserve1);
			ba.write(reserve2);
			ba.write(reserve3);
			ba.write(reserve4);
			ba.write(reserve5);
			ba.write(reserve6);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref money);
			ba.read(ref reserve1);
			ba.read(ref reserve2);
			ba.read(ref reserve3);
			ba.read(ref reserve4);
			ba.read(ref reserve5);
			ba.read(ref reserve6);
		}

	}

}
