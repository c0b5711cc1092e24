/*
 * Request 10355 carrying a single key string after the header. getData replaces the empty default
 * with the string it reads.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoQueryGiftRequest : MsgHead 
	{
		public string key = String.Empty;	
		

		public protoQueryGiftRequest() 
		{
			protocol_id = 10355;
		}
		public protoQueryGiftRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(key);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref key);
		}

	}

}
