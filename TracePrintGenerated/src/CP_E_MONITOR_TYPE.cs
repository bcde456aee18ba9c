/*
 * DEFAULT is -1 and DISABLED restarts the count at 0, so MAX equals 4.
 */
namespace TracePrintGenerated {

public enum CP_E_MONITOR_TYPE {
	DEFAULT = -1,
	DISABLED		=	0,
	ON_DEMAND,
	ENABLE_ON_ALERTING,
	ENABLE_ON_CONNECT,
	MAX
}

}
