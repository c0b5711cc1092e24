/*
 * Message 5052 pairing a user id with a single nickname string. Unlike message 5114, it carries no
 * previous nickname, only the current one.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoSyncCompetUserNick : MsgHead 
	{
		public uint uin;	
		public string nick = String.Empty;	
		

		public protoSyncCompetUserNick() 
		{
			protocol_id = 5052;
		}
		/// <summary>
		/// Parses from offset 0 of buf without assigning protocol_id here.
		/// </summary>
		public protoSyncCompetUserNick(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(nick);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref nick);
		}

	}

}
