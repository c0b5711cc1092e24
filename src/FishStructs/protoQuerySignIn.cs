/*
 * Request 10340 carrying a user id, and reply 110340 carrying a 64-bit nowtime value, consecutive
 * and total counts, and a uint detail field, all in declaration order.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoQuerySignInRequest : MsgHead 
	{
		public uint uin;	
		

		public protoQuerySignInRequest() 
		{
			protocol_id = 10340;
		}
		public protoQuerySignInRequest(byte[] buf) 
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

	public class protoQuerySignInRespone : MsgHead 
	{
		/// <summary>
		/// nowtime is a long, so the 64-bit overload writes it, while the three fields after it are
		/// each written as uint.
		/// </summary>
		public long nowtime;	
		public uint contiTimes;	
		public uint totalTimes;	
		public uint detail;	
		

		public protoQuerySignInRespone() 
		{
			protocol_id = 110340;
		}
		public protoQuerySignInRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		/// <summary>
		/// The reply's layout is fixed: one long, then three uints, with nothing variable-length.
		/// </summary>
		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(nowtime);
			ba.write(contiTimes);
			ba.write(totalTimes);
			ba.write(detail);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref nowtime);
			ba.read(ref contiTimes);
			ba.read(ref totalTimes);
			ba.read(ref detail);
		}

	}

}
