/*
 * Reply message 5105 with the load request's fields except dup_flag. It uses the request's wire
 * order, so both strings sit between clientIp and proxyId.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoLoadUserDataResp : MsgHead 
	{
		public uint gamesvrId;	
		public uint uin;	
		public int new_user;	
		public string szDevice = String.Empty;	
		public uint source;	
		public string szChannel = String.Empty;	
		public uint version;	
		public uint sessionId;	
		public uint clientIp;	
		public uint proxyId;	
		public uint channelId;	
		

		public protoLoadUserDataResp() 
		{
			protocol_id = 5105;
		}
		/// <summary>
		/// Parses from offset 0 of buf and does not assign protocol_id here.
		/// </summary>
		public protoLoadUserDataResp(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(gamesvrId);
			ba.write(uin);
			ba.write(new_user);
			ba.write(source);
			ba.write(version);
			ba.write(sessionId);
			ba.write(clientIp);
			// Placing the strings after clientIp instead of at their declared position must be
			// mirrored in getData, or every later field is misread.
			ba.write(szDevice);
			ba.write(szChannel);
			ba.write(proxyId);
			ba.write(channelId);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref gamesvrId);
			ba.read(ref uin);
			ba.read(ref new_user);
			ba.read(ref source);
			ba.read(ref version);
			ba.read(ref sessionId);
			ba.read(ref clientIp);
			ba.read(ref szDevice);
			ba.read(ref szChannel);
			ba.read(ref proxyId);
			ba.read(ref channelId);
		}

	}

}
