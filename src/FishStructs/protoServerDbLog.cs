/*
 * Message 5006 carrying a signed priority followed by table and item strings, written and read in
 * that order.
 */
using System;
using System.Timers;

namespace  FishStructs 
{
	public class protoServerDbLog : MsgHead 
	{
		public int priority;	
		public string szTable = String.Empty;	
		public string szItem = String.Empty;	
		

		public protoServerDbLog() 
		{
			protocol_id = 5006;
		}
		public protoServerDbLog(byte[] buf) 
		{
			ByteArray packet = new ByteArray(buf,0);
			getData( packet );
		}

		/// <summary>
		/// Both strings follow the fixed-width priority, so a reader finds priority at a constant
		/// offset after the header.
		/// </summary>
		public override void packData ( ByteArray ba ) 
		{
			packHeader(ba);
			ba.write(priority);
			ba.write(szTable);
			ba.write(szItem);
			packTail(ba);
		}

		public override void getData ( ByteArray ba ) 
		{
			getHeader(ba);
			ba.read(ref priority);
			ba.read(ref szTable);
			ba.read(ref szItem);
		}

	}

}
