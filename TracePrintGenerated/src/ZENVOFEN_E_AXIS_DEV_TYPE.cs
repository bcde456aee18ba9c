/*
 * Nine device types are numbered 0 to 8, with UNKNOWN first as 0, and MAX equals 9.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_DEV_TYPE
	{
		UNKNOWN,
		C1004_E,
		C2005,
		C3003_E,
		C8033,
		C8210,
		SHAUN,
		C1310_E,
		C1410,
		MAX
	}
}
