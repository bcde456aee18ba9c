/*
 * DNS class with only IN (1), leaving 0 unnamed, and MAX 2.
 */
namespace TracePrintGenerated
{
	public enum E_DNS_CLASS : int
	{
		IN = 1,
		MAX = 2,
	}
}
