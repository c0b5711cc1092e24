/*
 * Request 10347 carrying a user id and a signed room flag, and reply 110347 carrying only a signed
 * status.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoRoomStatusRequest : MsgHead 
	{
		public uint uin;	
		public int roomFlag;	
		

		public protoRoomStatusRequest() 
		{
			protocol_id = 10347;
		}
		public protoRoomStatusRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			// roomFlag follows uin on the wire, the same two-field layout that request 10373 uses.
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

	public class protoRoomStatusRespone : MsgHead 
	{
		public int status;	
		

		public protoRoomStatusRespone() 
		{
			// The reply id is the request's 10347 plus 100000.
			protocol_id = 110347;
		}
		public protoRoomStatusRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(status);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref status);
		}

	}

}
