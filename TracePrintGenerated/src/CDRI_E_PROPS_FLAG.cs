/*
 * Properties flag set with one defined bit, AUTO_ACTIVATE, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_PROPS_FLAG : int
	{
		AUTO_ACTIVATE = 1,
	}
}
