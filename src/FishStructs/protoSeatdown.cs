/*
 * Seat messages. Requests 5204 and 5205 each carry a user id, a nickname and a coin amount, and
 * 5205 also carries a table id and a one-byte seat id. Reply 5206 carries the user, table and seat
 * ids, a game server id and a signed result. Each type writes its fields after the header and
 * reads them back in the same order.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoSeatDownRandomRequest : MsgHead 
	{
		public uint uin;	
		public string nick = String.Empty;	
		/// <summary>
		/// coin is a uint here, so only 0 to 4294967295 fits, unlike the long coin amounts of the
		/// wealth messages.
		/// </summary>
		public uint coin;	
		

		public protoSeatDownRandomRequest() 
		{
			protocol_id = 5204;
		}
		public protoSeatDownRandomRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(nick);
			ba.write(coin);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref nick);
			ba.read(ref coin);
		}

	}

	public class protoSeatDownSpecifyRequest : MsgHead 
	{
		public uint uin;	
		public uint tableId;	
		public byte seatId;	
		public string nick = String.Empty;	
		public uint coin;	
		

		public protoSeatDownSpecifyRequest() 
		{
			protocol_id = 5205;
		}
		public protoSeatDownSpecifyRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(tableId);
			// seatId goes out as a single byte between tableId and nick, and getData must read it
			// at exactly that spot.
			ba.write(seatId);
			ba.write(nick);
			ba.write(coin);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref tableId);
			ba.read(ref seatId);
			ba.read(ref nick);
			ba.read(ref coin);
		}

	}

	/// <summary>
	/// Reply 5206 uses the same uin, tableId and seatId layout as request 5205 and then adds a
	/// server id and a result.
	/// </summary>
	public class protoSeatDownRespone : MsgHead 
	{
		public uint uin;	
		public uint tableId;	
		public byte seatId;	
		public uint gamesvrId;	
		/// <summary>
		/// result is signed, so negative codes keep their sign through packData and getData.
		/// </summary>
		public int result;	
		

		public protoSeatDownRespone() 
		{
			protocol_id = 5206;
		}
		public protoSeatDownRespone(byte[] buf) 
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
			ba.write(gamesvrId);
			ba.write(result);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref tableId);
			ba.read(ref seatId);
			ba.read(ref gamesvrId);
			ba.read(ref result);
		}

	}

}
