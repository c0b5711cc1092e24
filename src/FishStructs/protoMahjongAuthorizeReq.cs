/*
 * Authorization request 9001 carrying a 32-bit user id, a ticket string, a sex value, nickname and
 * head image strings, source and version numbers, and channel, device id and extra strings.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoMahjongAuthorizeReq : MsgHead 
	{
		public int userId;	
		public string gameTicket = String.Empty;	
		public int sex;	
		public string nickName = String.Empty;	
		public string headImage = String.Empty;	
		public uint source;	
		public uint version;	
		public string channel = String.Empty;	
		public string device_id = String.Empty;	
		public string extra = String.Empty;	
		

		public protoMahjongAuthorizeReq() 
		{
			protocol_id = 9001;
		}
		public protoMahjongAuthorizeReq(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(userId);
			// sex is written before gameTicket even though it is declared after it. getData keeps
			// that order, and any mismatch would misread every following string.
			ba.write(sex);
			ba.write(gameTicket);
			ba.write(nickName);
			ba.write(headImage);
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
			ba.read(ref sex);
			ba.read(ref gameTicket);
			ba.read(ref nickName);
			ba.read(ref headImage);
			ba.read(ref source);
			ba.read(ref version);
			ba.read(ref channel);
			ba.read(ref device_id);
			ba.read(ref extra);
		}

	}

}
