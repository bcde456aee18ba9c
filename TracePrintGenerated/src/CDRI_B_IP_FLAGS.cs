/*
 * IP flag bits, so HEADER_INCLUDED | PSEUDO_CONNECT combine to 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_IP_FLAGS : int
	{
		HEADER_INCLUDED = 2,
		PSEUDO_CONNECT = 1,
	}
}
