/*
 * Demand bits for control transactions, so all four combined give 15.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_USR_CTRL_TRANS_DEMAND_FLAGS : int
	{
		ACTIVATE = 8,
		ENABLE = 4,
		OPEN = 2,
		DELETE = 1,
	}
}
