/*
 * Link types are numbered 0 to 2 implicitly, so MAX becomes 3.
 */
namespace TracePrintGenerated
{
	public enum MSGB_E_LL_TYPE
	{
		NONE,
		TCPSRV,
		TCPCLN,
		MAX
	}
}
