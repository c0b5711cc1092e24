/*
 * Request 10351 carrying a user id with id number and name strings, and reply 110351 carrying two
 * unsigned codes, result first and then status.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoSubmitIdInfoRequest : MsgHead 
	{
		public uint uin;	
		public string idNo = String.Empty;	
		public string name = String.Empty;	
		

		public protoSubmitIdInfoRequest() 
		{
			protocol_id = 10351;
		}
		public protoSubmitIdInfoRequest(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			// Here the two strings follow the user id, whereas reply 110350 places them before its
			// status; each type's getData mirrors its own packData order.
			ba.write(idNo);
			ba.write(name);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref idNo);
			ba.read(ref name);
		}

	}

	public class protoSubmitIdInfoRespone : MsgHead 
	{
		public uint result;	
		public uint status;	
		

		public protoSubmitIdInfoRespone() 
		{
			protocol_id = 110351;
		}
		public protoSubmitIdInfoRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(result);
			ba.write(status);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			// result is read before status, matching the order packData writes them.
			ba.read(ref result);
			ba.read(ref status);
		}

	}

}
