/*
 * Reply 5002 carrying unsigned actor, server and channel ids followed by a signed result code,
 * written and read in declaration order.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoServerAuthorizeResp : MsgHead 
	{
		public uint actor;	
		public uint serverId;	
		public uint channelId;	
		public int result;	
		

		public protoServerAuthorizeResp() 
		{
			protocol_id = 5002;
		}
		/// <summary>
		/// Parses from offset 0 of buf and does not assign protocol_id here.
		/// </summary>
		public protoServerAuthorizeResp(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(actor);
			ba.write(serverId);
			ba.write(channelId);
			ba.write(result);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref actor);
			ba.read(ref serverId);
			ba.read(ref channelId);
			ba.read(ref result);
		}

	}

}
