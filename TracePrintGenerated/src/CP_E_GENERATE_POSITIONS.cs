/*
 * NONE is -1, below DIAL at 0, so MAX is still 3, the count of non-negative values.
 */
namespace TracePrintGenerated {

public enum CP_E_GENERATE_POSITIONS {
	NONE		= -1,
	DIAL		= 0,
	ALERT,
	CONGESTION,
	MAX
}

}
