/*
 * Generator flag set holding only CONTROL_START, with value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_SND_GEN_FLAGS : int
	{
		CONTROL_START = 1,
	}
}
