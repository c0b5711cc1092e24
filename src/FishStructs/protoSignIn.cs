/*
 * Request 10341 carrying a user id, and reply 110341 carrying three unsigned reward amounts, each
 * written and read in declaration order.
 */
using System.Timers;

namespace  FishStructs 
{
	public class protoSignInRequest : MsgHead 
	{
		public uint uin;	
		

		public protoSignInRequest() 
		{
			protocol_id = 10341;
		}
		public protoSignInRequest(byte[] buf) 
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

	/// <summary>
	/// The reply id 110341 is the request id plus 100000, the same offset as the query pair 10340
	/// and 110340.
	/// </summary>
	public class protoSignInRespone : MsgHead 
	{
		public uint signInReward;	
		public uint contiReward;	
		public uint totalReward;	
		

		public protoSignInRespone() 
		{
			protocol_id = 110341;
		}
		public protoSignInRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(signInReward);
			ba.write(contiReward);
			ba.write(totalReward);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref signInReward);
			ba.read(ref contiReward);
			ba.read(ref totalReward);
		}

	}

}
