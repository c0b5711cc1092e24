/*
 * Defines the request and reply of a wealth exchange. The request, protocol id 5117, carries a
 * user id and four 64-bit amounts. The reply, 5118, repeats the id and two amounts and adds two
 * remaining balances and a signed result. Each type writes its header, its fields in a fixed order
 * and then a tail, and getData reads the header and the same fields back in that order, so the two
 * methods of a type must change together.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoDrawWealthRequest : MsgHead 
	{
		public uint uin;	
		public long coin;	
		public long ticket;	
		public long fishCoin;	
		public long fishTicket;	
		

		public protoDrawWealthRequest() 
		{
			protocol_id = 5117;
		}
		/// <summary>
		/// Parses buf from offset 0. Unlike the default constructor, it does not assign protocol_id
		/// itself.
		/// </summary>
		public protoDrawWealthRequest(byte[] buf) 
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
			ba.write(fishCoin);
			ba.write(fishTicket);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref fishCoin);
			// getData stops after the last field and reads no tail, as in every message here.
			ba.read(ref fishTicket);
		}

	}

	public class protoDrawWealthRespone : MsgHead 
	{
		public uint uin;	
		public long coin;	
		public long ticket;	
		public long leftCoin;	
		public long leftTicket;	
		public int result;	
		

		public protoDrawWealthRespone() 
		{
			protocol_id = 5118;
		}
		public protoDrawWealthRespone(byte[] buf) 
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
			ba.write(leftCoin);
			ba.write(leftTicket);
			// result is written last, after both balances, and getData reads it in that same last
			// position.
			ba.write(result);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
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

}
