/*
 * Resource setup bits, so GENERATE_ADDR plus ALLOCATED_ADDR gives 3.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_PVD_RESOURCE_SETUP_FLAGS : int
	{
		ALLOCATED_ADDR = 2,
		GENERATE_ADDR = 1,
	}
}
