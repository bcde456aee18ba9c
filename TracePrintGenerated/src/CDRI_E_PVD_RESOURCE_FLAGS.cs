/*
 * Resource status bits 1, 2, 4 and 8, so all four set give 15.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_PVD_RESOURCE_FLAGS : int
	{
		READY = 4,
		ADDRESSED = 8,
		REGISTERED = 2,
		ENABLE = 1,
	}
}
