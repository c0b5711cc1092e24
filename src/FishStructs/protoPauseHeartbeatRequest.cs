/*
 * Request 10312 carrying only a user id. Its layout matches resume request 10313, so only the
 * protocol id tells the two apart.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoPauseHeartbeatRequest : MsgHead 
	{
		public uint uin;	
		

		public protoPauseHeartbeatRequest() 
		{
			protocol_id = 10312;
		}
		public protoPauseHeartbeatRequest(byte[] buf) 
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
