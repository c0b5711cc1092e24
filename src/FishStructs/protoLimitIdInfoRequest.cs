/*
 * Request 10352 carrying a user id, a channel string, a source and a version.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoLimitIdInfoRequest : MsgHead 
	{
		public uint uin;	
		public string channel = String.Empty;	
		public uint source;	
		public uint version;	
		

		public protoLimitIdInfoRequest() 
		{
			protocol_id = 10352;
		}
		public protoLimitIdInfoRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			// On the wire, source comes before channel, the reverse of their declaration order,
			// and getData reads them in that same swapped order.
			ba.write(source);
			ba.write(channel);
			ba.write(version);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref source);
			ba.read(ref channel);
			ba.read(ref version);
		}

	}

}
