/*
 * Interface capability bits 1, 2 and 4, so all three give 7.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum E_NET_ITF_CAPABILITY : int
	{
		DNS = 4,
		DHCP = 2,
		AUTO_SENSE = 1,
	}
}
