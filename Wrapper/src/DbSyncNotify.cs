/*
 * Plain data holders: DbSyncNotify carries a log number and a list of DbSyncNotifyRecord entries,
 * each with an event, table, page number and raw byte blocks.
 */
using System.Collections.Generic;

namespace Wrapper
{
	//--------------------------------------

	public class DbSyncNotifyRecord
	{
		public EDbEvent m_Event;
		public int m_Table;
		public int m_PageNr;
		public List<byte[]> m_Bytes;
		public bool m_HasTc = false; // tc = tracking changes

		public DbSyncNotifyRecord()
		{
			;
		}
	}

	//--------------------------------------

	public class DbSyncNotify
	{
		public int m_LogNr;
		public List<DbSyncNotifyRecord> m_Records;

		public DbSyncNotify()
		{
			;
		}
	}

	//--------------------------------------

}
