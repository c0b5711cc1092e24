/*
 * Message 5114 that pairs a user id with an old and a new nickname string. The strings are written
 * and read in that order, directly after the id.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoGameSyncNick : MsgHead 
	{
		public uint uin;	
		public string oldNick = String.Empty;	
		public string newNick = String.Empty;	
		

		public protoGameSyncNick() 
		{
			protocol_id = 5114;
		}
		/// <summary>
		/// Parses from offset 0 of buf without assigning protocol_id here.
		/// </summary>
		public protoGameSyncNick(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(oldNick);
			ba.write(newNick);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref oldNick);
			ba.read(ref newNick);
		}

	}

}
