/*
 * Authorization request 9003 carrying a 64-bit user id, account and reserve strings, source and
 * version numbers, and channel, device id and extra strings. All fields are written and read in
 * declaration order.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoRalranorAuthorizeReq : MsgHead 
	{
		/// <summary>
		/// userId is a long here but an int in request 9001, so the two layouts differ in width at
		/// their first field.
		/// </summary>
		public long userId;	
		public string account = String.Empty;	
		public string reserve = String.Empty;	
		public uint source;	
		public uint version;	
		public string channel = String.Empty;	
		public string device_id = String.Empty;	
		public string extra = String.Empty;	
		

		public protoRalranorAuthorizeReq() 
		{
			protocol_id = 9003;
		}
		public protoRalranorAuthorizeReq(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(userId);
			ba.write(account);
			ba.write(reserve);
			ba.write(source);
			ba.write(version);
			ba.write(channel);
			ba.write(device_id);
			ba.write(extra);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref userId);
			ba.read(ref account);
			ba.read(ref reserve);
			ba.read(ref source);
			ba.read(ref version);
			ba.read(ref channel);
			ba.read(ref device_id);
			ba.read(ref extra);
		}

	}

}
