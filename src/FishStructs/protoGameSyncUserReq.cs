/*
 * Request 5109 that sends a game server id and a list of per-user session records. The list is
 * framed as a uint count followed by five fields for each record. getData reads that count and
 * rebuilds one UserSyncInfo per record in the same field order.
 */
using System.Timers;
using System.Collections.Generic;

namespace  FishStructs 
{
	public class protoGameSyncUserReq : MsgHead 
	{
		public uint gamesvrId;	
		public List<UserSyncInfo>  vecSyncInfo = new List<UserSyncInfo>();
		

		public protoGameSyncUserReq() 
		{
			protocol_id = 5109;
		}
		public protoGameSyncUserReq(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(gamesvrId);
			// List.Count is never negative, so the cast to uint is exact; an empty list writes 0
			// and no records.
			uint vecSyncInfoSize = (uint)vecSyncInfo.Count;
			ba.write(vecSyncInfoSize);
			foreach( UserSyncInfo vecSyncInfo_elem in vecSyncInfo )
			{
				ba.write(vecSyncInfo_elem.uin);
				ba.write(vecSyncInfo_elem.clientIp);
				ba.write(vecSyncInfo_elem.sessionId);
				ba.write(vecSyncInfo_elem.proxyId);
				ba.write(vecSyncInfo_elem.create_time);
			}
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref gamesvrId);
			uint vecSyncInfoSize = 0;
			ba.read(ref vecSyncInfoSize);
			// The count comes from the buffer. A count of 2 reads ten fields into two new records,
			// and 0 skips the loop.
			for( uint vecSyncInfoI = 0; vecSyncInfoI < vecSyncInfoSize; vecSyncInfoI++) 
			{
				UserSyncInfo vecSyncInfo_elem = new UserSyncInfo();
				ba.read(ref vecSyncInfo_elem.uin);
				ba.read(ref vecSyncInfo_elem.clientIp);
				ba.read(ref vecSyncInfo_elem.sessionId);
				ba.read(ref vecSyncInfo_elem.proxyId);
				ba.read(ref vecSyncInfo_elem.create_time);
				// Records are appended, so anything already in vecSyncInfo stays ahead of the
				// parsed entries.
				vecSyncInfo.Add(vecSyncInfo_elem);
			}
		}

	}

}
