/*
 * Request 10373 carrying a user id and a room flag, and reply 110373 carrying a room flag, a
 * signed status and a nextTime string.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoRoomStatusNewRequest : MsgHead 
	{
		public uint uin;	
		public int roomFlag;	
		

		public protoRoomStatusNewRequest() 
		{
			protocol_id = 10373;
		}
		public protoRoomStatusNewRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(roomFlag);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref roomFlag);
		}

	}

	public class protoRoomStatusNewRespone : MsgHead 
	{
		public int roomFlag;	
		public int status;	
		/// <summary>
		/// nextTime travels as a string, unlike the long nowtime of reply 110340, so it is
		/// length-framed by the string overload and not fixed-width.
		/// </summary>
		public string nextTime = String.Empty;	
		

		public protoRoomStatusNewRespone() 
		{
			protocol_id = 110373;
		}
		public protoRoomStatusNewRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			// The reply writes roomFlag first, then status, then the string, and getData reads
			// them in that order.
			ba.write(roomFlag);
			ba.write(status);
			ba.write(nextTime);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref roomFlag);
			ba.read(ref status);
			ba.read(ref nextTime);
		}

	}

}
