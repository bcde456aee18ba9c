/*
 * Six authentication states are numbered 0 to 5, with IDLE as the default 0, and MAX is 6.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_XML_AUTH_STATE
	{
		IDLE,
		SELECT,
		CREDS,
		CHALLENGE,
		RESPONSE,
		VERIFY,
		MAX
	}
}
