/*
 * Reply 5019 carrying two lists of RankInfo records, one for coin and one for ticket. Each list is
 * framed as a uint count followed by five fields for each record. The coin list is written and
 * read in full before the ticket list, so the ticket count sits right after the last coin record.
 * packData and getData must keep the same field order within each record.
 */
using System.Timers;
using System.Collections.Generic;

namespace  FishStructs 
{
	public class protoRankDataRespone : MsgHead 
	{
		public List<RankInfo>  vecRankCoin = new List<RankInfo>();
		public List<RankInfo>  vecRankTicket = new List<RankInfo>();
		

		public protoRankDataRespone() 
		{
			protocol_id = 5019;
		}
		public protoRankDataRespone(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			// An empty list still writes its 0 count; the reader needs it to find where the next
			// list begins.
			uint vecRankCoinSize = (uint)vecRankCoin.Count;
			ba.write(vecRankCoinSize);
			foreach( RankInfo vecRankCoin_elem in vecRankCoin )
			{
				ba.write(vecRankCoin_elem.uin);
				ba.write(vecRankCoin_elem.rank);
				ba.write(vecRankCoin_elem.nick);
				ba.write(vecRankCoin_elem.score);
				ba.write(vecRankCoin_elem.begin_time);
			}
			uint vecRankTicketSize = (uint)vecRankTicket.Count;
			ba.write(vecRankTicketSize);
			foreach( RankInfo vecRankTicket_elem in vecRankTicket )
			{
				ba.write(vecRankTicket_elem.uin);
				ba.write(vecRankTicket_elem.rank);
				ba.write(vecRankTicket_elem.nick);
				ba.write(vecRankTicket_elem.score);
				ba.write(vecRankTicket_elem.begin_time);
			}
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			uint vecRankCoinSize = 0;
			ba.read(ref vecRankCoinSize);
			// For a coin count of 2, this loop reads ten fields, and only then is the ticket count
			// read.
			for( uint vecRankCoinI = 0; vecRankCoinI < vecRankCoinSize; vecRankCoinI++) 
			{
				RankInfo vecRankCoin_elem = new RankInfo();
				ba.read(ref vecRankCoin_elem.uin);
				ba.read(ref vecRankCoin_elem.rank);
				ba.read(ref vecRankCoin_elem.nick);
				ba.read(ref vecRankCoin_elem.score);
				ba.read(ref vecRankCoin_elem.begin_time);
				// Records are appended, so entries already in either list stay ahead of the parsed
				// ones.
				vecRankCoin.Add(vecRankCoin_elem);
			}
			uint vecRankTicketSize = 0;
			ba.read(ref vecRankTicketSize);
			for( uint vecRankTicketI = 0; vecRankTicketI < vecRankTicketSize; vecRankTicketI++) 
			{
				RankInfo vecRankTicket_elem = new RankInfo();
				ba.read(ref vecRankTicket_elem.uin);
				ba.read(ref vecRankTicket_elem.rank);
				ba.read(ref vecRankTicket_elem.nick);
				ba.read(ref vecRankTicket_elem.score);
				ba.read(ref vecRankTicket_elem.begin_time);
				vecRankTicket.Add(vecRankTicket_elem);
			}
		}

	}

}
