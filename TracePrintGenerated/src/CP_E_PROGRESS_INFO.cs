/*
 * The zero default is IN_BAND_AVAILABLE, not NONE, which is 1; MAX is 2.
 */
namespace TracePrintGenerated {

public enum CP_E_PROGRESS_INFO {
	IN_BAND_AVAILABLE,
	NONE,
	MAX
}

}
