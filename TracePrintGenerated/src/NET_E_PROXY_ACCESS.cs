/*
 * Three proxy access choices are numbered 0 to 2, and MAX takes 3.
 */
namespace TracePrintGenerated
{
	public enum NET_E_PROXY_ACCESS
	{
		DISABLE,
		MANUAL,
		SYSTEM,
		MAX
	}
}
