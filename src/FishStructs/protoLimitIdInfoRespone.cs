/*
 * Reply 110352, which holds only a signed result code. Its id is the request's 10352 plus 100000,
 * the same offset the other request and reply pairs here use.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoLimitIdInfoRespone : MsgHead 
	{
		public int result;	
		

		public protoLimitIdInfoRespone() 
		{
			protocol_id = 110352;
		}
		public protoLimitIdInfoRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref result);
		}

	}

}
