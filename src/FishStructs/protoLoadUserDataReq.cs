/*
 * Request message 5103 carrying a game server id, a user id, signed new-user and duplicate flags,
 * device and channel strings, a source, a version, a session id, a client address value, a proxy
 * id and a channel id.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoLoadUserDataReq : MsgHead 
	{
		public uint gamesvrId;	
		public uint uin;	
		public int new_user;	
		public int dup_flag;	
		public string szDevice = String.Empty;	
		public uint source;	
		public string szChannel = String.Empty;	
		public uint version;	
		public uint sessionId;	
		public uint clientIp;	
		public uint proxyId;	
		public uint channelId;	
		

		public protoLoadUserDataReq() 
		{
			protocol_id = 5103;
		}
		public protoLoadUserDataReq(byte[] buf) 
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
			ba.write(dup_flag);
			// Wire order differs from declaration order: source and version follow dup_flag, and
			// the two strings come after clientIp, just before proxyId.
			ba.write(source);
			ba.write(version);
			ba.write(sessionId);
			ba.write(clientIp);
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
			ba.read(ref dup_flag);
			ba.read(ref source);
			ba.read(ref version);
			ba.read(ref sessionId);
			ba.read(ref clientIp);
			// The strings are read at the same position packData writes them, so both methods must
			// move together if the layout changes.
			ba.read(ref szDevice);
			ba.read(ref szChannel);
			ba.read(ref proxyId);
			ba.read(ref channelId);
		}

	}

}
