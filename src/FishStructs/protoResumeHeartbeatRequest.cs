/*
 * Request 10313 carrying only a user id. It shares its layout with pause request 10312, and the
 * protocol id is the only difference.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoResumeHeartbeatRequest : MsgHead 
	{
		public uint uin;	
		

		public protoResumeHeartbeatRequest() 
		{
			protocol_id = 10313;
		}
		public protoResumeHeartbeatRequest(byte[] buf) 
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

}
