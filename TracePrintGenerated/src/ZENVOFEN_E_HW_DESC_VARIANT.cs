/*
 * Variant codes are numbered 0 to 3, with UNKNOWN as 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_HW_DESC_VARIANT
	{
		UNKNOWN,
		F,
		R,
		O,
		MAX
	}
}
