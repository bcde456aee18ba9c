/*
 * Three authentication methods are numbered 0 to 2, and MAX equals 3.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_XML_AUTH_METHOD
	{
		OS,
		LOGON,
		SASL,
		MAX
	}
}
