/*
 * TDM flag set whose only defined bit, REPETITIVE, has value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_TDM_FLAG : int
	{
		REPETITIVE = 1,
	}
}
