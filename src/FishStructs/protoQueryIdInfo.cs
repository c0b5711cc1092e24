/*
 * Request 10350 carrying a user id, and reply 110350 carrying an unsigned status plus id number
 * and name strings.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoQueryIdInfoRequest : MsgHead 
	{
		public uint uin;	
		

		public protoQueryIdInfoRequest() 
		{
			protocol_id = 10350;
		}
		public protoQueryIdInfoRequest(byte[] buf) 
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
	/// The reply id equals the request id plus 100000.
	/// </summary>
	public class protoQueryIdInfoRespone : MsgHead 
	{
		public uint status;	
		public string idNo = String.Empty;	
		public string name = String.Empty;	
		

		public protoQueryIdInfoRespone() 
		{
			protocol_id = 110350;
		}
		public protoQueryIdInfoRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			// The reply writes both strings first and status last, the reverse of declaration
			// order; getData reads in that same order.
			ba.write(idNo);
			ba.write(name);
			ba.write(status);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref idNo);
			ba.read(ref name);
			ba.read(ref status);
		}

	}

}
