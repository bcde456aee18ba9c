/*
 * Three error values are numbered 0 to 2, and MAX is 3.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_XML_ERROR_MSGB
	{
		ERROR,
		DISCONNECTED,
		UNREADY,
		MAX
	}
}
