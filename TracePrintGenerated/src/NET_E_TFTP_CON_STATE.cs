/*
 * Six connection states are numbered 0 to 5, with FREE as the default 0, and MAX equals 6.
 */
namespace TracePrintGenerated
{
	public enum NET_E_TFTP_CON_STATE
	{
		FREE,
		OPEN,
		READ,
		READ_FILE,
		WRITE_FILE,
		LAST_TX,
		MAX
	}
}
