/*
 * Request message 5100 carrying a game id, a user id, device and channel strings, a source, a
 * signed new-user flag and a version.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoEnterGameReq : MsgHead 
	{
		public uint gameId;	
		public uint uin;	
		public string szDevice = String.Empty;	
		public uint source;	
		public string szChannel = String.Empty;	
		public int new_user;	
		public uint version;	
		

		public protoEnterGameReq() 
		{
			protocol_id = 5100;
		}
		public protoEnterGameReq(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		/// <summary>
		/// Field order here is the wire order, and getData reads exactly the same sequence; moving
		/// a field on either side shifts every field after it.
		/// </summary>
		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(gameId);
			ba.write(uin);
			ba.write(szDevice);
			ba.write(source);
			ba.write(szChannel);
			ba.write(new_user);
			ba.write(version);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref gameId);
			ba.read(ref uin);
			ba.read(ref szDevice);
			ba.read(ref source);
			ba.read(ref szChannel);
			ba.read(ref new_user);
			ba.read(ref version);
		}

	}

}
