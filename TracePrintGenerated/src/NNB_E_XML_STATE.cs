/*
 * Seven states are numbered 0 to 6, with UNBOUND as the default 0, and MAX equals 7.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_XML_STATE
	{
		UNBOUND,
		UNBOUND_LOCAL,
		BINDING,
		UNAUTHORIZED,
		INIT,
		ACTIVE,
		ERROR,
		MAX
	}
}
