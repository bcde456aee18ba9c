/*
 * Connection states are numbered 0 to 2 in declaration order, and MAX equals 3, their count.
 */
namespace TracePrintGenerated
{
	public enum MSGB_E_CON_DB_STATE
	{
		CONNECTING,
		CONNECTED,
		ERROR,
		MAX
	}
}
