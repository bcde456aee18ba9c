/*
 * Authentication modes are numbered 0 to 2 by declaration order, so MAX is 3.
 */
namespace TracePrintGenerated
{
	public enum MSGB_E_AUTH_MODE
	{
		NONE,
		DIGEST,
		SECSRV,
		MAX
	}
}
