/*
 * Three values are numbered 0 to 2, with UNKNOWN first as 0, and MAX is 3.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_HW_DESC_POE
	{
		UNKNOWN,
		PRESENT,
		NOT_PRESENT,
		MAX
	}
}
