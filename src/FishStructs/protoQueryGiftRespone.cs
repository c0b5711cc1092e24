/*
 * Reply 110355 with a signed status and a list of RewardInfo records. The list is framed as a uint
 * count followed by four fields for each record, and getData rebuilds it from that count in the
 * same field order.
 */
using System.Timers;
using System.Collections.Generic;

namespace  FishStructs 
{
	public class protoQueryGiftRespone : MsgHead 
	{
		public int status;	
		public List<RewardInfo>  rewardList = new List<RewardInfo>();
		

		public protoQueryGiftRespone() 
		{
			protocol_id = 110355;
		}
		public protoQueryGiftRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(status);
			// The cast is exact because Count is never negative; an empty list still writes its 0
			// count.
			uint rewardListSize = (uint)rewardList.Count;
			ba.write(rewardListSize);
			foreach( RewardInfo rewardList_elem in rewardList )
			{
				ba.write(rewardList_elem.itemType);
				ba.write(rewardList_elem.itemId);
				ba.write(rewardList_elem.quantity);
				ba.write(rewardList_elem.extra);
			}
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref status);
			uint rewardListSize = 0;
			ba.read(ref rewardListSize);
			// A count of 3 from the buffer reads twelve fields into three new RewardInfo objects,
			// while 0 reads nothing.
			for( uint rewardListI = 0; rewardListI < rewardListSize; rewardListI++) 
			{
				RewardInfo rewardList_elem = new RewardInfo();
				ba.read(ref rewardList_elem.itemType);
				ba.read(ref rewardList_elem.itemId);
				ba.read(ref rewardList_elem.quantity);
				ba.read(ref rewardList_elem.extra);
				// Parsed entries are appended to whatever rewardList already holds.
				rewardList.Add(rewardList_elem);
			}
		}

	}

}
